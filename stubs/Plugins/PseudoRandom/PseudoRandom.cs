// Stand-in for the PseudoRandom.MersenneTwister library: MT19937 (Matsumoto and Nishimura), the
// generator behind PHP's mt_rand, seeded with init_genrand.
public class PseudoRandom
{
	public class MersenneTwister
	{
		const int N = 624;
		const int M = 397;
		readonly uint[] mt = new uint[N];
		int mti = N + 1;

		public MersenneTwister ()
		{
			init_genrand (5489);
		}

		public void init_genrand (ulong s)
		{
			mt [0] = (uint)s;
			for (mti = 1; mti < N; mti++) {
				mt [mti] = (uint)(1812433253u * (mt [mti - 1] ^ (mt [mti - 1] >> 30)) + (uint)mti);
			}
		}

		public ulong genrand_uint32 ()
		{
			uint y;
			if (mti >= N) {
				int kk;
				for (kk = 0; kk < N - M; kk++) {
					y = (mt [kk] & 0x80000000u) | (mt [kk + 1] & 0x7fffffffu);
					mt [kk] = mt [kk + M] ^ (y >> 1) ^ ((y & 1u) * 0x9908b0dfu);
				}
				for (; kk < N - 1; kk++) {
					y = (mt [kk] & 0x80000000u) | (mt [kk + 1] & 0x7fffffffu);
					mt [kk] = mt [kk + (M - N)] ^ (y >> 1) ^ ((y & 1u) * 0x9908b0dfu);
				}
				y = (mt [N - 1] & 0x80000000u) | (mt [0] & 0x7fffffffu);
				mt [N - 1] = mt [M - 1] ^ (y >> 1) ^ ((y & 1u) * 0x9908b0dfu);
				mti = 0;
			}
			y = mt [mti++];
			y ^= y >> 11;
			y ^= (y << 7) & 0x9d2c5680u;
			y ^= (y << 15) & 0xefc60000u;
			y ^= y >> 18;
			return y;
		}
	}
}
