/*
 * Plays the extraction result view. It builds a background and one effect per extracted part,
 * tells each effect to show success or failure once it exists, and is_end turns true only after
 * every effect has finished.
 */
using UnityEngine;

public class CUiGarageCustomRareMetalExtract
{
    public CUiGarageCustomRareMetalExtract()
    {
    }

    public void initialize(string[] path_list, int[] rare_list, int[] num_list)
    {
		effect_num = path_list.Length;
		// Two rows of five positions, so the path list may hold at most ten entries. With five or
		// fewer parts, all sit on one middle row at y 0.
		int[] pos_x = new int[]{ -430,-215,0,215,430, -430,-215,0,215,430 };
		int[] pos_y = new int[]{ 100,100,100,100,100, -100,-100,-100,-100,-100 };

        bg = new CUiGarageCustomRareMetalExtractBG();
        bg.initialize();

		effects = new CUiGarageCustomRareMetalExtractEffect[effect_num];
		for (int i = 0; i < effect_num; i++)
        {
			int x = pos_x [i];
			int y = pos_y[i];

			if (effect_num < 6)
			{
				y = 0;
			}

            effects[i] = new CUiGarageCustomRareMetalExtractEffect();
            effects[i].initialize(path_list[i], rare_list[i], num_list[i]);
            effects[i].set_pos(x, y);
        }

        result_list = num_list;
    }

    public void release()
    {
        bg.release();
        for (int i = 0; i < effect_num; i++)
        {
            effects[i].release();
        }
    }

    public void update()
    {
        for (int i = 0; i < effect_num; i++)
        {
			if (!effects [i].is_create ())
			{
				continue;
			}

			// A positive count in result_list marks success; zero or less marks failure.
			if (!effects[i].is_start())
            {
                if (result_list[i] > 0)
                {
                    effects[i].set_ok();
                }
                else
                {
                    effects[i].set_ng();
                }
            }
        }
    }

    public bool is_end()
    {
        for (int i = 0; i < effect_num; i++)
        {
            if (!effects[i].is_end()) return false;
        }
        return true;
    }

    CUiGarageCustomRareMetalExtractBG bg;
    CUiGarageCustomRareMetalExtractEffect[] effects;

    int[] result_list;
    int effect_num = 6;
}
