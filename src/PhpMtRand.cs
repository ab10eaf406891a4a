using System;

/// <summary>
/// mt_rand()と同じ動きをするクラスです
/// </summary>
public class PhpMtRand {
	private PseudoRandom.MersenneTwister mt;
	private int index = -1;

	/// <summary>
	/// メルセンヌ・ツイスターを初期化します
	/// </summary>
	public PhpMtRand() {
		mt = new PseudoRandom.MersenneTwister();
		index = 0;
	}

	/// <summary>
	/// 乱数の種を設定します
	/// </summary>
	/// <param name="seed">乱数の種</param>
	public void SetSeed(int seed) {
		mt.init_genrand((ulong)seed);
		index = 0;
	}

	/// <summary>
	/// 32ビットの符号なし整数を取得します
	/// </summary>
	/// <returns>取得した乱数</returns>
	public uint uint32() {
		index++;
		return (uint)mt.genrand_uint32();
	}

	/// <summary>
	/// 乱数の取得処理がシードを設定してから何回行われたか取得します
	/// </summary>
	/// <returns>取得回数</returns>
	public int GetIndex() {
		return index;
	}

	// 最大値・最小値を指定してランダムに数値を取得する
	// 出典 http://tracpath.com/docs/bep/482/php5/ext/standard/rand.c
	/// <summary>
	/// min以上max以下の乱数を取得します
	/// </summary>
	/// <param name="min">最小値</param>
	/// <param name="max">最大値</param>
	/// <returns>取得した乱数</returns>
	public int Range(int min, int max) {
		// 2^32 is the count of distinct uint32 values, so lMax % range is how many draws would
		// make the low results more likely.
		ulong lMax = 4294967296; // uint.MaxValue + 1;
		UInt32 range = (UInt32)(max - min + 1);
		UInt32 remainder = (UInt32)(lMax % range);
		UInt32 result;

		// A remainder of zero means range divides 2^32, a power of two. For range 8 the mask keeps
		// the low 3 bits.
		if (remainder == 0) {
			result = uint32() & (range - 1);
		}
		else {
			// Draws at or above limit are thrown away so every result is equally likely. For range
			// 3, limit is 4294967295. Each redraw still advances index.
			UInt32 limit = (UInt32)(lMax - remainder);
			UInt32 temp;
			do {
				temp = uint32();
			} while (temp >= limit);
			result = temp % range;
		}
		return (int)(min + result);
	}
}
