/*
 * Builds and runs one battle scene. Initialize replaces the shared Work store, loads the
 * background for bt_bg, places party members and their tanks in act slots 0 to 12, spawns monsters
 * into slots 13 to 22, and selects a camera preset. Update is then stepped once per frame to
 * update every registered model, keep linked child monsters on their parents, expire effects and
 * apply the live camera with shake. The Add and Remove methods and Update all use the static
 * s_work, so Initialize must run first; only Update checks for null. Parent and child monster
 * links are slot indices held in komochi and oyamochi; LinkChildren builds them and several
 * methods walk them as chains.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Every member is static. Because the class inherits mm4, unqualified calls such as
/// bt_mons_create, btst or NN_ASSERT resolve to mm4 members.
/// </summary>
internal class BattleScene : mm4
{
	/// <summary>
	/// Holds the models for one battle. Initialize replaces the instance, so every battle starts
	/// with empty lists.
	/// </summary>
	private class Work
	{
		/// <summary>
		/// Lists of live models that Update iterates each frame. They are filled through the Add
		/// methods and shrunk through the Remove methods.
		/// </summary>
		public System.Collections.Generic.List<BattleEnemy> EnemyModels;
		public System.Collections.Generic.List<BattlePc> PcModels;
		public System.Collections.Generic.List<BattleTank> TankModels;
		public System.Collections.Generic.List<BattleEffect> EffectModels;
		public GameObject2 battleBgModel;
		public GameObject2 battleBgPtclModel;
		private GameObject2 extraModel;
		private GameObject2 subModel1;
		private GameObject2 subModel2;
		private GameObject2 subModel3;
		private GameObject2 subModel4;
		private uint state;
		/// <summary>
		/// Camera preset index. It is used both to index s_cameraSettings and to index
		/// mm4.cam_option, so it must be valid for both tables.
		/// </summary>
		public uint mode;

		public Work()
		{
			EnemyModels = new System.Collections.Generic.List<BattleEnemy>();
			PcModels = new System.Collections.Generic.List<BattlePc>();
			TankModels = new System.Collections.Generic.List<BattleTank>();
			EffectModels = new System.Collections.Generic.List<BattleEffect>();
			battleBgModel = null;
			battleBgPtclModel = null;
			extraModel = null;
			subModel1 = null;
			subModel2 = null;
			subModel3 = null;
			subModel4 = null;
			state = 0u;
		}

		/// <summary>
		/// Deletes the GameObject2 models that are set, then destroys every character and effect in
		/// s_work's lists and clears them. The lists are therefore empty afterwards.
		/// </summary>
		private void Release()
		{
			if (battleBgModel != null) {
				battleBgModel.Delete ();
			}
			if (battleBgPtclModel != null) {
				battleBgPtclModel.Delete ();
			}
			if (subModel1 != null) {
				subModel1.Delete ();
			}
			if (subModel2 != null) {
				subModel2.Delete ();
			}
			if (subModel3 != null) {
				subModel3.Delete ();
			}
			if (subModel4 != null) {
				subModel4.Delete ();
			}
			if (extraModel != null) {
				extraModel.Delete ();
			}
			foreach (BattleEnemy current in s_work.EnemyModels) {
				BattleEnemy.Destroy (current);
			}
			s_work.EnemyModels.Clear ();
			foreach (BattlePc current2 in s_work.PcModels) {
				BattleChara.Destroy (current2);
			}
			s_work.PcModels.Clear ();
			foreach (BattleTank current3 in s_work.TankModels) {
				BattleChara.Destroy (current3);
			}
			s_work.TankModels.Clear ();
			foreach (BattleEffect current4 in s_work.EffectModels) {
				BattleEffect.Destroy (current4);
			}
			s_work.EffectModels.Clear ();
		}
	}

	/// <summary>
	/// Same height that LoadBattleBg passes as a literal when it positions the background model.
	/// </summary>
	public const float BG_POS_Y = -0.1f;
	public BattleScene()
	{
	}

	/// <summary>
	/// In viewer mode a nonzero value here overrides the mode passed to Initialize.
	/// </summary>
	private static int s_viewerCamera = 0;

	private static int s_step = 0;

	/// <summary>
	/// Camera presets indexed by camera mode. Callers normally read them through
	/// s_cameraSettingsMMS, which returns a converted copy and leaves the table unchanged.
	/// CameraSet with an index of 0 or more overwrites an entry in place, so later reads of that
	/// index see the new values.
	/// </summary>
	private static CameraSetting[] s_cameraSettings = new CameraSetting[] {
		new CameraSetting (new Vector3 (-5.51f, 5.34f, 15.54f), new Vector3 (-10.6f, -1.08f, 0f), 0.29f, 4f, 19.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.51f, 5.34f, 15.54f), new Vector3 (-10.6f, -1.08f, 0f), 0.29f, 4f, 19.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.51f, 5.34f, 15.54f), new Vector3 (-10.6f, -1.08f, 0f), 0.42f, 4f, 19.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.45f, 0.83f, 0f), new Vector3 (-7.89f, -64.49f, 0f), 0.5f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.45f, 3.87f, -0.05f), new Vector3 (-3.25f, -192.15f, 0f), 0.47f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-6.88f, 10.22f, 20.12f), new Vector3 (-17.15f, 0.45f, 0f), 0.24f, 4f, 30.46f, 0f, 0f),
		new CameraSetting (new Vector3 (-16.78f, 2.2f, 0.08f), new Vector3 (-0.19f, -64.11f, 0f), 0.98f, 4f, 15.16f, 0f, 0f),
		new CameraSetting (new Vector3 (-13.45f, 0.19f, -0.01f), new Vector3 (-6f, -63.22f, 0f), 0.5f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (2.22f, 2.95f, -0.09f), new Vector3 (-3.25f, -192.15f, 0f), 0.47f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (9.99f, 3.85f, 0.27f), new Vector3 (-6.1f, -63.59f, 0f), 0.29f, 8.01f, 18.42f, 0f, 0f),
		new CameraSetting (new Vector3 (10.76f, 4.66f, 6.67f), new Vector3 (-6.6f, -48.8f, 0f), 0.29f, 8.01f, 18.7f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.44f, 13.64f, 16.18f), new Vector3 (-27.19f, 0.52f, 0f), 0.24f, 18.01f, 29.59f, 0f, 0f),
		new CameraSetting (new Vector3 (11.63f, 8.13f, 12.13f), new Vector3 (-13.35f, -40.53f, 0f), 0.29f, 8.01f, 18.25f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.51f, 5.34f, 15.54f), new Vector3 (-10.6f, -1.08f, 0f), 0.29f, 4f, 19.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-14.22f, 2.32f, 0.06f), new Vector3 (0.32f, -319.96f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.92f, 4.97f, 9.9f), new Vector3 (4.89f, -13.52f, 0f), 0.62f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.81f, 3.73f, 2.6f), new Vector3 (1.03f, 210.46f, 0f), 0.68f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (-23.28f, -0.48f, 5.69f), new Vector3 (-3.45f, -333.53f, 0f), 0.6f, 4f, 26.62f, 0f, 0f),
		new CameraSetting (new Vector3 (-14.04f, -1.01f, 0.15f), new Vector3 (-11.33f, -64.18f, 0f), 0.6f, 4f, 24.69f, 0f, 0f),
		new CameraSetting (new Vector3 (14.44f, 4.53f, 14.48f), new Vector3 (2.47f, -39.85f, 0f), 0.32f, 4f, 30.46f, 0f, 0f),
		new CameraSetting (new Vector3 (-3.16f, 3.73f, 0.25f), new Vector3 (5.67f, -51.31f, 0f), 0.5f, 4f, 20.32f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.84f, 5.72f, 16.08f), new Vector3 (-8.19f, -4.01f, 0f), 0.24f, 4f, 29.93f, 0f, 0f),
		new CameraSetting (new Vector3 (-0.87f, 3.75f, 0.73f), new Vector3 (-7.11f, -57.02f, 0f), 0.34f, 4f, 29.5f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.69f, 3.73f, -0.56f), new Vector3 (5.67f, -51.31f, 0f), 0.5f, 4f, 20.32f, 0f, 0f),
		new CameraSetting (new Vector3 (-2.94f, 1.4f, 0.82f), new Vector3 (-0.86f, 88.05f, 0f), 0.47f, 12f, 20.34f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.38f, 0.46f, 0.94f), new Vector3 (-7.11f, -64.7f, 0f), 0.5f, 4f, 20.2f, 0f, 0f),
		new CameraSetting (new Vector3 (-4.05f, 2.99f, 0.31f), new Vector3 (1.51f, -36.14f, 0f), 0.5f, 4f, 20.36f, 0f, 0f),
		new CameraSetting (new Vector3 (-4.33f, 3.97f, 1.18f), new Vector3 (3.25f, -38.86f, 0f), 0.62f, 4f, 20.38f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.68f, 1.91f, -0.87f), new Vector3 (-1.16f, -55.92f, 0f), 0.62f, 4f, 20.27f, 0f, 0f),
		new CameraSetting (new Vector3 (1.65f, 5.07f, 9.23f), new Vector3 (3.85f, -42.52f, 0f), 0.62f, 0.01f, 19.26f, 0f, 0f),
		new CameraSetting (new Vector3 (0.99f, 4.92f, 10.88f), new Vector3 (10.56f, -39.65f, 0f), 0.62f, 0.01f, 19.36f, 0f, 0f),
		new CameraSetting (new Vector3 (-1.45f, 3.27f, 1.68f), new Vector3 (2.85f, -52.34f, 0f), 0.5f, 6.01f, 19.97f, 0f, 0f),
		new CameraSetting (new Vector3 (-1.73f, 3.69f, 4.03f), new Vector3 (-3.65f, -23.32f, 0f), 0.5f, 6.01f, 19.74f, 0f, 0f),
		new CameraSetting (new Vector3 (11.7f, 7.45f, 26.16f), new Vector3 (-5.13f, -22.09f, 0f), 0.24f, 0.01f, 30.14f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.1f, 2.13f, 0.03f), new Vector3 (-1.04f, -63.72f, 0f), 0.5f, 4f, 20.17f, 0f, 0f),
		new CameraSetting (new Vector3 (16.26f, 1.32f, 3.28f), new Vector3 (7.11f, -60.64f, 0f), 0.29f, 0.01f, 18.16f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.76f, 7.96f, 18.29f), new Vector3 (-0.93f, -17.38f, 0f), 0.62f, 0.01f, 18.8f, 0f, 0f),
		new CameraSetting (new Vector3 (-1.37f, 3.83f, 1.64f), new Vector3 (5.1f, -52.28f, 0f), 0.5f, 6.01f, 19.96f, 0f, 0f),
		new CameraSetting (new Vector3 (2.61f, 4.91f, 6.71f), new Vector3 (7.44f, -44.06f, 0f), 0.62f, 8.01f, 18.29f, 0f, 0f),
		new CameraSetting (new Vector3 (5.85f, 8.37f, 22.77f), new Vector3 (1.18f, -27.9f, 0f), 0.62f, 0.01f, 19.31f, 0f, 0f),
		new CameraSetting (new Vector3 (31.4f, 9.68f, 33.37f), new Vector3 (5.43f, -39.53f, 0f), 0.62f, 0.01f, 20.15f, 0f, 0f),
		new CameraSetting (new Vector3 (-2.47f, 0.04f, -4.42f), new Vector3 (-3.84f, 33.75f, 0f), 0.47f, 8f, 20.24f, 0f, 0f),
		new CameraSetting (new Vector3 (8.23f, 7.24f, 16.52f), new Vector3 (-11.4f, -17.81f, 0f), 0.29f, 18.01f, 19.29f, 0f, 0f),
		new CameraSetting (new Vector3 (-6.8f, -0.59f, -3.11f), new Vector3 (-10.04f, -30.03f, 0f), 0.62f, 20f, 19.6f, 0f, 0f),
		new CameraSetting (new Vector3 (-1.54f, 4.06f, 4.31f), new Vector3 (5.18f, -53.61f, 0f), 0.62f, 14.01f, 19.83f, 0f, 0f),
		new CameraSetting (new Vector3 (-0.36f, 47.6f, 80.45f), new Vector3 (-13.96f, -17.64f, 0f), 0.66f, 0.01f, 18.44f, 0f, 0f),
		new CameraSetting (new Vector3 (10.76f, 4.66f, 6.67f), new Vector3 (-6.6f, -48.8f, 0f), 0.29f, 8.01f, 18.7f, 0f, 0f),
		new CameraSetting (new Vector3 (23.6f, 11.47f, 28.77f), new Vector3 (1.53f, -43.47f, 0f), 0.62f, 0.01f, 18.78f, 0f, 0f),
		new CameraSetting (new Vector3 (4.73f, 5.04f, 5.84f), new Vector3 (6.43f, -52.35f, 0f), 0.62f, 0.01f, 19.28f, 0f, 0f),
		new CameraSetting (new Vector3 (76.18f, 32.45f, 80.17f), new Vector3 (-0.47f, -34.83f, 0f), 0.62f, 0.01f, 19.63f, 0f, 0f),
		new CameraSetting (new Vector3 (5.43f, 2.64f, -1.04f), new Vector3 (-5.36f, -50.37f, 0f), 0.47f, 14f, 19.74f, 0f, 0f),
		new CameraSetting (new Vector3 (0.23f, 3.14f, 3.87f), new Vector3 (-12.41f, -8.61f, 0f), 0.47f, 14f, 19.58f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.22f, 7.51f, 2.43f), new Vector3 (-29.05f, 36.27f, 0f), 0.47f, 14f, 18.94f, 0f, 0f),
		new CameraSetting (new Vector3 (4.53f, 2.45f, -1.62f), new Vector3 (-0.49f, -64.69f, 0f), 0.47f, 14f, 18.67f, 0f, 0f),
		new CameraSetting (new Vector3 (-9.14f, 1.14f, -3.22f), new Vector3 (-2.95f, -40.65f, 0f), 0.47f, 14f, 19.38f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.47f, 0.23f, -5.18f), new Vector3 (-5.13f, -31.04f, 0f), 0.24f, 68f, 28.21f, 0f, 0f),
		new CameraSetting (new Vector3 (-12.75f, 0.11f, -9.86f), new Vector3 (-3.19f, -26.29f, 0f), 0.6f, 4f, 23.2f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.05f, 2.65f, 0.36f), new Vector3 (2.96f, -64.66f, 0f), 0.5f, 4f, 19.99f, 0f, 0f),
		new CameraSetting (new Vector3 (10.29f, 3.67f, 7.04f), new Vector3 (-1.91f, -45.17f, 0f), 0.29f, 8.01f, 18.28f, 0f, 0f),
		new CameraSetting (new Vector3 (0.16f, 2.69f, 0f), new Vector3 (-3.71f, -64.7f, 0f), 0.5f, 4f, 19.79f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.11f, 0.15f, -7.76f), new Vector3 (-6.61f, 4.82f, 0f), 0.62f, 40f, 19.55f, 0f, 0f),
		new CameraSetting (new Vector3 (39.57f, 19.11f, 2.84f), new Vector3 (-8.39f, -62.29f, 0f), 0.62f, 6.01f, 18.31f, 0f, 0f),
		new CameraSetting (new Vector3 (1.13f, 6.83f, 21.06f), new Vector3 (0.84f, -33.96f, 0f), 0.62f, 60.01f, 19.08f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.82f, 1.56f, -0.54f), new Vector3 (-4.5f, -24.8f, 0f), 0.62f, 4f, 19.95f, 0f, 0f),
		new CameraSetting (new Vector3 (-14.67f, 1.45f, 0.37f), new Vector3 (-0.68f, -64.56f, 0f), 0.62f, 34f, 20.2f, 0f, 0f),
		new CameraSetting (new Vector3 (3.85f, 3.83f, -0.2f), new Vector3 (-1.83f, -64.24f, 0f), 0.5f, 0.01f, 20.35f, 0f, 0f),
		new CameraSetting (new Vector3 (9.77f, 3.12f, 0.21f), new Vector3 (-8.15f, -64.04f, 0f), 0.6f, 4f, 24.37f, 0f, 0f),
		new CameraSetting (new Vector3 (7.17f, 3.56f, 13.99f), new Vector3 (-1.19f, -31.16f, 0f), 0.29f, 2.01f, 18.02f, 0f, 0f),
		new CameraSetting (new Vector3 (-11.72f, -2.25f, -0.14f), new Vector3 (-18.72f, -63.86f, 0f), 0.62f, 14f, 20.08f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.63f, 2.55f, -3.19f), new Vector3 (-1.6f, 3.89f, 0f), 0.62f, 10f, 20.31f, 0f, 0f),
		new CameraSetting (new Vector3 (-2.8f, 3.16f, -0.13f), new Vector3 (-6.1f, -64.13f, 0f), 0.62f, 24f, 20.02f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.75f, 2.69f, -2.04f), new Vector3 (0.21f, -38.42f, 0f), 0.62f, 2f, 19.68f, 0f, 0f),
		new CameraSetting (new Vector3 (-7.57f, 4.27f, 14.97f), new Vector3 (-4.65f, -3.44f, 0f), 0.24f, 12f, 29.85f, 0f, 0f),
		new CameraSetting (new Vector3 (2.61f, 4.46f, 7.1f), new Vector3 (2.57f, -48.53f, 0f), 0.62f, 0.01f, 19.11f, 0f, 0f),
		new CameraSetting (new Vector3 (-5.28f, 1.8f, 0.39f), new Vector3 (-3.69f, -30.88f, 0f), 0.24f, 32f, 28.9f, 0f, 0f),
		new CameraSetting (new Vector3 (-6.85f, 2.74f, -1.64f), new Vector3 (3.65f, -50.11f, 0f), 0.5f, 4f, 20.26f, 0f, 0f),
		new CameraSetting (new Vector3 (3.5f, 5.11f, 15.95f), new Vector3 (-0.61f, -32.6f, 0f), 0.5f, 0.01f, 19.57f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-8.55f, -0.06f, 0.03f), new Vector3 (-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0f, 0f),
		new CameraSetting (new Vector3 (-13.45f, 0.19f, -0.01f), new Vector3 (-6f, -63.22f, 0f), 0.5f, 4f, 20.43f, 0f, 0f),
		new CameraSetting (new Vector3 (-6.88f, 10.22f, 20.12f), new Vector3 (-17.15f, 0.45f, 0f), 0.24f, 4f, 30.46f, 0f, 0f)
	};

	/// <summary>
	/// Preset that CameraSet(null) restores. Initialize and CameraChange point it at the same
	/// object as s_currentCamera.
	/// </summary>
	public static CameraSetting _s_currentCamera = null;

	/// <summary>
	/// Live camera that Update shakes and applies each frame. Initialize copies values into this
	/// existing object. CameraSet and CameraChange replace the reference instead.
	/// </summary>
	public static CameraSetting s_currentCamera = new CameraSetting ();

	private static Work s_work = null;

	/// <summary>
	/// Copies the table entry so the conversion never alters the table. When TargetDistance is not
	/// the 12345f marker, Rotate is replaced with the result of cam_calc_position on TargetPos,
	/// Rotate and the distance. The marker is then stored, so the conversion is not repeated;
	/// Update tests the same marker. An index outside the table throws.
	/// </summary>
	public static CameraSetting s_cameraSettingsMMS (int index)
	{
		CameraSetting setting = new CameraSetting (s_cameraSettings [index]);
		if (setting.TargetDistance != 12345f) {
			setting.Rotate = cam_calc_position (setting.TargetPos, setting.Rotate, setting.TargetDistance);
			setting.TargetDistance = 12345f;
		}
		return setting;
	}

	/// <summary>
	/// Order matters. LoadBattleBg sets bt_area_param, which SetupMonsters reads to place monsters.
	/// The camera is set up only after the actors exist.
	/// </summary>
	public static void Initialize (int mode)
	{
		Debug.Log ("BattleScene::Initialize");
		Debug.Log (" BattleScene::Initialize OK");
		s_work = new Work ();
		// Outside viewer mode, or in viewer mode with s_viewerCamera at 0, the argument is used.
		// Otherwise s_viewerCamera replaces both the local mode and the stored mode.
		if (!bt_work.viewer) {
			s_work.mode = (uint)mode;
		} else if (s_viewerCamera == 0) {
			s_work.mode = (uint)mode;
		} else {
			mode = s_viewerCamera;
			s_work.mode = (uint)s_viewerCamera;
		}
		s_step = 0;
		Debug.Log ("### bt_bg : " + bt_bg);
		LoadBattleBg ((int)bt_bg);
		SetupParty ();
		SetupMonsters ();
		// set copies the converted preset into the existing s_currentCamera object. The next line
		// then makes _s_currentCamera alias that same object.
		s_currentCamera.set (s_cameraSettingsMMS (mode));
		_s_currentCamera = s_currentCamera;
		ApplyCameraSetting (s_currentCamera, true);
		// The live camera is converted to CameraSettingData and passed to BattleCameraSetting with
		// the option entry for the same mode.
		CameraSetting current = CameraGet (-1);
		CameraSettingData data = new CameraSettingData ();
		mm4.bt_cam_convert (data, current);
		BattleCameraSetting (data, mm4.cam_option [s_work.mode]);
		// cam_mode, cam_ori and cam_print all start at the same mode.
		mm4.bt_work.cam_mode = (mm4.bt_work.cam_ori = (mm4.bt_work.cam_print = (int)s_work.mode));
	}

	/// <summary>
	/// This only creates the enemy; the create wrappers here do not add anything to s_work's lists.
	/// </summary>
	public static BattleEnemy CreateEnemy (int id)
	{
		BattleEnemy result = BattleEnemy.Create (id);
		return result;
	}

	private static BattlePc CreatePc (int pcNo)
	{
		BattlePc result = BattlePc.Create (pcNo);
		return result;
	}

	private static BattleTank CreateTank (int tankNo)
	{
		BattleTank result = BattleTank.Create (tankNo);
		return result;
	}

	/// <summary>
	/// Forwards every argument unchanged, including the defaults of no parent and no name.
	/// </summary>
	public static BattleEffect CreateEffect (int id, Vector3 pos, AnimMode animMode = AnimMode.ANIM_MODE_DEFAULT, BattleEffect parent = null, string name = null)
	{
		BattleEffect result = BattleEffect.Create (id, pos, animMode, parent, name);
		return result;
	}

	public static void AddEnemyModel (BattleEnemy enemy)
	{
		s_work.EnemyModels.Add (enemy);
	}

	public static void AddPcModel (BattlePc pc)
	{
		s_work.PcModels.Add (pc);
	}

	public static void AddTankModel (BattleTank tank)
	{
		s_work.TankModels.Add (tank);
	}

	/// <summary>
	/// Effects with idel_block raise eff_block_smp; RemoveEffectModel lowers it again, clamped at
	/// zero. With a parent, the effect's own position is treated as an offset and added to the
	/// parent's position before it is attached. For example, an effect at (0,1,0) under a parent at
	/// (5,0,2) is placed at (5,1,2). Both branches register the effect in EffectModels.
	/// </summary>
	public static void AddEffectModel (BattleEffect effect, BattleEffect parent)
	{
		if (effect.idel_block) {
			bt_work.eff_block_smp++;
		}
		if (parent != null) {
			effect.GetModel ().SetPos (effect.GetModel ().GetPos () + parent.GetModel ().GetPos ());
			parent.GetModel ().SetChild (effect.GetModel ());
			s_work.EffectModels.Add (effect);
		} else {
			s_work.EffectModels.Add (effect);
		}
	}

	/// <summary>
	/// The model is destroyed before it leaves the list. A model that is not in the list is still
	/// destroyed, and the Remove call simply finds nothing.
	/// </summary>
	public static void RemovePcModel (BattlePc pc)
	{
		BattleChara.Destroy (pc);
		s_work.PcModels.Remove (pc);
	}

	public static void RemoveTankModel (BattleTank tank)
	{
		BattleChara.Destroy (tank);
		s_work.TankModels.Remove (tank);
	}

	public static void RemoveEnemyModel (BattleEnemy enemy)
	{
		BattleEnemy.Destroy (enemy);
		s_work.EnemyModels.Remove (enemy);
	}

	public static void RemoveEffectModel (BattleEffect effect, bool force = true)
	{
		// dFree guards against destroying twice. Note that the eff_block_smp decrement comes
		// before the end_feedback check, so a blocking effect whose feedback is already set still
		// lowers the count once and is then destroyed without touching the feedback.
		if (effect.dFree) {
			return;
		}
		if (effect.idel_block) {
			mm4.bt_work.eff_block_smp = mm4.ZERO_CLAMP (mm4.bt_work.eff_block_smp - 1);
		}
		if (effect.end_feedback != null && effect.end_feedback.val) {
			effect.dFree = true;
			BattleEffect.Destroy (effect);
			s_work.EffectModels.Remove (effect);
			return;
		}
		// dFree is set before destruction, so the Update effect loop and any repeated call skip
		// this effect.
		effect.dFree = true;
		// Sets the shared end flag so the holder of end_feedback sees that the effect has ended.
		if (effect.end_feedback != null) {
			effect.end_feedback.val = true;
		}
		BattleEffect.Destroy (effect);
		s_work.EffectModels.Remove (effect);
	}

	/// <summary>
	/// Does nothing when no background is loaded. s_work must already exist.
	/// </summary>
	public static void SetBattleBGVisible (bool visible)
	{
		if (s_work.battleBgModel != null) {
			s_work.battleBgModel.SetVisible (visible, false);
		}
	}

	/// <summary>
	/// Field number 0 is treated as 1. The field's syori value selects the area parameters, and a
	/// field whose id is 0 borrows the id of field bt_bg2.
	/// </summary>
	private static void LoadBattleBg (int fieldNo)
	{
		if (fieldNo == 0) {
			fieldNo = 1;
		}
		NN_ASSERT (DATA.btlfld [fieldNo].range < 4);
		bt_area_param = bt_area_param_tbl [(int)DATA.btlfld [fieldNo].syori];
		int bgId = DATA.btlfld [fieldNo].id;
		if (bgId == 0) {
			bgId = DATA.btlfld [bt_bg2].id;
		}
		// Any previously loaded background and particle models are deleted first, so a reload does
		// not stack models.
		if (s_work.battleBgModel != null) {
			s_work.battleBgModel.SetVisible (false, false);
			s_work.battleBgModel.Delete ();
			s_work.battleBgModel = null;
		}
		if (s_work.battleBgPtclModel != null) {
			s_work.battleBgPtclModel.Delete ();
			s_work.battleBgPtclModel = null;
		}
		// The id is padded to three digits, so bgId 7 gives "BGB007", which is loaded from
		// "BGB/BGB007" through UT.SFN.
		string path = string.Format ("BGB{0:D3}", bgId);
		s_work.battleBgModel = new GameObject2 (UT.SFN ("BGB/" + path), null);
		if (s_work.battleBgModel != null) {
			// The area's bg_param is spread across two calls. Its y and z become the x and z
			// position, and its x becomes the rotation about the vertical axis.
			s_work.battleBgModel.SetPos (bt_area_param.bg_param.y, -0.1f, bt_area_param.bg_param.z);
			s_work.battleBgModel.SetRot (0f, bt_area_param.bg_param.x, 0f);
		}
		// Weather 1 and 2 each spawn an effect object. These objects are not stored in s_work. Any
		// other value spawns nothing.
		switch (GetWeather ()) {
		case 1:
			new GameObject2 (UT.SFN ("eff/ef_rain"));
			break;
		case 2:
			new GameObject2 (UT.SFN ("eff/ef_VolcanicAsh_BGB"));
			break;
		}
	}

	/// <summary>
	/// There are three cases. An index of 0 or more copies the setting into that table entry and
	/// leaves the live camera alone. A non-null setting with no index becomes the live camera by
	/// reference. A null setting restores _s_currentCamera.
	/// </summary>
	public static void CameraSet (CameraSetting setting, int index = -1)
	{
		if (index >= 0) {
			s_cameraSettings [index].set (setting);
		} else if (setting != null) {
			s_currentCamera = setting;
		} else {
			s_currentCamera = _s_currentCamera;
		}
	}

	/// <summary>
	/// Index -1 returns the live object itself, so changes made by the caller affect the camera
	/// directly. Any other index returns a fresh converted copy.
	/// </summary>
	public static CameraSetting CameraGet (int index = -1)
	{
		if (index == -1) {
			return s_currentCamera;
		}
		return s_cameraSettingsMMS (index);
	}

	/// <summary>
	/// Replaces the live camera reference with a converted copy of the preset. It stores the
	/// converted data and its option into cam_tbl, then reinitialises camera control and actor
	/// groups. ApplyCameraSetting is not called here; the next Update applies the new camera. The
	/// BCAM cast is only used for the log text.
	/// </summary>
	public static void CameraChange (int camera)
	{
		Debug.LogWarning ("#CameraChange ： " + camera + " " + (BCAM)camera);
		mm4.bt_work.act_cam = false;
		s_work.mode = (uint)camera;
		s_currentCamera = s_cameraSettingsMMS (camera);
		_s_currentCamera = s_currentCamera;
		CameraSetting current = CameraGet (-1);
		CameraSettingData data = new CameraSettingData ();
		mm4.bt_cam_convert (data, current);
		mm4.BattleCameraSetting (data, mm4.cam_option [s_work.mode]);
		mm4.bt_work.cam_mode = camera;
		mm4.bt_work.cam_tbl.cam.set (data);
		mm4.bt_work.cam_tbl.opt.set (mm4.cam_option [s_work.mode]);
		mm4.bt_work.cam_print = camera;
		mm4.bt_cam_init ();
		mm4.bt_cam_menu (true, true);
		mm4.bt_cam_actor_group (BT_CAM_GROUP.BT_CAM_GROUP_MONS, true);
		mm4.bt_cam_actor_group (BT_CAM_GROUP.BT_CAM_GROUP_PC, true);
	}

	/// <summary>
	/// Reads the option table directly, so the index must be within cam_option.
	/// </summary>
	public static BT_CAM_TYPE CameraType (int index)
	{
		return mm4.cam_option [index].Type;
	}

	/// <summary>
	/// Act slots 0 to 3 hold party members, and 9 + i holds the tank first brought by member i. Any
	/// character already in slots 0 to 12 is removed and its para is reset before the party is
	/// rebuilt.
	/// </summary>
	private static void SetupParty ()
	{
		int tankCount = 0;
		for (int i = 0; i < 13; i++) {
			if (mm4.bt_work.act [i].chara != null) {
				mm4.bt_work.act [i].chara.Remove ();
				mm4.bt_work.act [i].chara = null;
				mm4.bt_work.act [i].para.no = -1;
				mm4.bt_work.act [i].para.id = 0;
			}
		}
		for (int i = 0; i < 4; i++) {
			// Members with a negative no are empty places and are skipped throughout. A nonzero
			// area type sets flag bit 64 on both the member and any tank it creates; MonsMove uses
			// the same bit to tell layers apart.
			if (DATA.in_player [i].no >= 0) {
				int areaType = mm4.pc_group_area_type (DATA.in_player [i].grp);
				uint areaFlag;
				if (areaType != 0) {
					areaFlag = 64u;
				} else {
					areaFlag = 0u;
				}
				mm4.bt_btl_para (i, DATA.in_player [i].no, DATA.in_player [i].grp);
				mm4.bset (ref mm4.bt_work.act [i].para.flag, areaFlag);
				mm4.PC_Para_Set (i);
				mm4.bt_work.act [i].chara = CreatePc (DATA.in_player [i].no);
				mm4.bt_paty_stay_set (mm4.bt_work.act [i].para, true, true);
				mm4.bt_work.act [i].para.size = mm4.bt_work.act [i].chara.Scale.x;
				// Members who share a tank number reuse the first member's tank. For example, if
				// members 0 and 2 both have tank 5, member 0 creates slot 9, and member 2 finds
				// member 0 and takes tank_i 9. other equals i only when that search found no
				// match.
				if (DATA.in_player [i].tank >= 0) {
					int other;
					int tankIdx = -1;
					for (other = 0; other < i; other++) {
						if (DATA.in_player [other].no != -1 && DATA.in_player [i].tank == DATA.in_player [other].tank) {
							tankIdx = (int)mm4.bt_work.act [other].para.tank_i;
							break;
						}
					}
					if (other == i) {
						tankIdx = 9 + i;
						mm4.bt_btl_para (tankIdx, DATA.in_player [i].tank, DATA.in_player [i].grp);
						mm4.bt_work.act [tankIdx].chara = CreateTank (DATA.in_player [i].tank);
						mm4.bset (ref mm4.bt_work.act [tankIdx].para.flag, areaFlag);
						mm4.Tank_Para_Set (tankIdx, DATA.in_player [i].no);
						mm4.bt_work.act [tankIdx].para.size = mm4.bt_work.act [tankIdx].chara.Scale.x;
						tankCount++;
					}
					mm4.bt_work.act [i].para.tank_i = (sbyte)tankIdx;
				} else {
					mm4.bt_work.act [i].para.tank_i = -1;
				}
				// _tank_i keeps a copy of the tank index as it was assigned here.
				mm4.bt_work.act [i].para._tank_i = mm4.bt_work.act [i].para.tank_i;
			}
		}
		// Btl_Init runs only on the first setup, guarded by battle_Init. On later setups each
		// member on a tank gets noriori 2 when the tank's type is 2 and 1 otherwise. SB_PARA is a
		// reference type (bt_find_para can return null), so writing through pcPara changes the
		// member's para.
		if (!mm4.bt_work.battle_Init) {
			mm4.bt_work.battle_Init = true;
			mm4.Btl_Init ();
		} else {
			for (int i = 0; i < 4; i++) {
				if (DATA.in_player [i].no >= 0 && DATA.in_player [i].tank >= 0 && mm4.btl_para [i].tank_i >= 0) {
					SB_PARA tankPara = mm4.btl_para [(int)mm4.btl_para [i].tank_i];
					SB_PARA pcPara = mm4.bt_work.act [i].para;
					byte noriori;
					if (tankPara.type == 2) {
						noriori = 2;
					} else {
						noriori = 1;
					}
					pcPara.noriori = noriori;
				}
			}
		}
		mm4.bt_pc_pos_update ();
		bool camPosSet = false;
		// Positions each member. A member on a tank is placed through the tank's act, and the
		// member's own act is kept in pcAct so both share the tank's position and default
		// rotation.
		for (int i = 0; i < 4; i++) {
			if (DATA.in_player [i].no >= 0) {
				bool shiftBack = false;
				if (Encount.otori_flg == 2 && i == 0) {
					shiftBack = true;
				}
				if (mm4.btl_para [i].tank_i >= 0) {
					SB_PARA tankPara = mm4.btl_para [(int)mm4.btl_para [i].tank_i];
					// With noriori 1 the member is attached to the tank model. The tank's act slot
					// is found as its id minus 1, the same id-to-slot rule bt_find_para uses
					// elsewhere.
					if (mm4.bt_work.act [i].para.noriori == 1) {
						BattleTank battleTank = (BattleTank)mm4.bt_work.act [tankPara.id - 1].chara;
						battleTank.BikeAttach (BattlePc.GetPcFileID (mm4.btl_para [i].no), mm4.bt_work.act [i].chara);
					}
				}
				int areaType = mm4.pc_group_area_type (DATA.in_player [i].grp);
				BT_ACT act = mm4.bt_work.act [i];
				BT_ACT pcAct = act;
				if (act.para.tank_i >= 0) {
					// A member inside a tank with noriori other than 1 is hidden; only the tank is
					// shown.
					if (mm4.bt_work.act [i].para.noriori != 1) {
						mm4.bt_chara_visible (act.para, false);
					}
					act = mm4.bt_work.act [(int)act.para.tank_i];
				} else {
					mm4.bt_paty_stay_set (act.para, true, false);
				}
				mm4.bt_chara_visible (act.para, true);
				// CamInitPos records the first placed actor's position before the shift by -100 on
				// x. That shift applies only to member 0 when otori_flg is 2.
				if (!camPosSet) {
					camPosSet = true;
					mm4.bt_work.CamInitPos = act.pos;
				}
				if (shiftBack) {
					act.pos.x = act.pos.x - 100f;
				}
				pcAct.pos = (pcAct.draw_pos = (act.draw_pos = act.pos));
				act.chara.SetPos (act.pos);
				float rot = mm4.bt_default_rot (act.para, areaType != 0 && true);
				mm4.bt_chara_rot (act.para, rot);
				act.para.def_rot = (pcAct.para.def_rot = rot);
			}
		}
		// Any occupied slot 0 to 12 whose grp is 3 or 4 is hidden after placement.
		for (int i = 0; i < 13; i++) {
			SB_PARA para = mm4.btl_para [i];
			if (para.id != 0 && (para.grp == 3 || para.grp == 4)) {
				mm4.bt_chara_visible (para, false);
			}
		}
		// A member whose tank has 0 hp gets jyotai bit 1 and noriori 0. Flag2 bit 131072 is set
		// only around the bt_die_add call; the mask 4294836223 is its complement and clears it
		// again.
		for (int i = 0; i < 4; i++) {
			if (DATA.in_player [i].no >= 0 && DATA.in_player [i].tank >= 0 && mm4.btl_para [i].tank_i >= 0) {
				SB_PARA tankPara = mm4.btl_para [(int)mm4.btl_para [i].tank_i];
				if (tankPara.hp == 0u) {
					mm4.btl_para [i].jyotai |= 1u;
					mm4.btl_para [i].noriori = 0;
					tankPara.flag2 |= 131072u;
					mm4.bt_die_add (tankPara, false);
					tankPara.flag2 &= 4294836223u;
				}
			}
		}
		mm4.bt_tank_smoke_update (false);
	}

	/// <summary>
	/// Monster slots 13 to 22 are cleared first. bt_btl_para_mons_id hands out one of these slots,
	/// or -1 when none is free.
	/// </summary>
	private static void SetupMonsters ()
	{
		for (int i = 13; i < 23; i++) {
			mm4.btl_para [i].clr ();
		}
		// Child monster entries are added to DATA.mons before counting, so children are created in
		// the same loop as their parents.
		AddChildMonsters (DATA.mons, DATA.mons.Length);
		// A nonzero btl_haichi_no selects layout btl_haichi_no minus 1. The index table gives an
		// offset and a count into HAITI_DATA, and placement follows that table until the count
		// runs out.
		bool useLayout = mm4.btl_haichi_no != 0 && true;
		int layoutIdx = mm4.btl_haichi_no - 1;
		MD_HAITI haiti = new MD_HAITI (0, 0);
		if (layoutIdx >= 0) {
			haiti = DATA.HAITI_DATA [(int)DATA.HAITI_IDX_DATA [layoutIdx].offset];
		}
		int layoutCount = 0;
		if (layoutIdx >= 0) {
			layoutCount = (int)DATA.HAITI_IDX_DATA [layoutIdx].count;
		}
		int monsCount = DATA.mons.Length;
		int layoutPos = 0;
		for (int i = 0; i < monsCount; i++) {
			if (DATA.mons [i].no != 0) {
				// A monster number outside MON_DATA raises the assert and stops the whole loop, so
				// later entries are not created. Entries with zokusei of 4 or more are skipped.
				if ((int)DATA.mons [i].no >= DATA.MON_DATA.Length) {
					NN_ASSERTMSG (false, "テーブル外");
					break;
				}
				if (DATA.mons [i].zokusei < 4) {
					GDCMonData monData = new GDCMonData ((int)DATA.mons [i].no);
					Vector3 size = Vector3.zero;
					IsSpanMonsterSize (DATA.mons [i].no, ref size);
					int childTotal = 0;
					// For SyoriNo 38 or 3, childTotal sums the hikisu of the entries before the
					// first entry that holds the child number. It estimates how many slots the
					// children need.
					if (monData.SyoriNo == 38 || monData.SyoriNo == 3) {
						int childNo = monData.komochi;
						if (childNo != 0) {
							for (int j = 0; j < monsCount; j++) {
								if (DATA.mons [j].no == childNo) {
									break;
								}
								childTotal += (int)DATA.mons [j].hikisu;
							}
						}
					}
					// hikisu is the number of copies of this entry to create. Once the layout
					// count reaches 0, the rest are placed by IsSpanMonsterAreaA instead.
					for (int k = 0; k < (int)DATA.mons [i].hikisu; k++) {
						if (useLayout && layoutCount == 0) {
							useLayout = false;
						}
						int paraId = bt_btl_para_mons_id ();
						if (paraId == -1) {
							break;
						}
						bool create = false;
						Vector3 pos = Vector3.zero;
						bool isChild = false;
						bool noParent = false;
						if (monData.SyoriNo == 38 || monData.SyoriNo == 3) {
							int childNo = monData.komochi;
							if (childNo != 0) {
								int freeSlots = 0;
								for (int l = 13; l < 23; l++) {
									if (mm4.btl_para [l].id == 0) {
										freeSlots++;
									}
								}
								// If the free slots do not exceed childTotal, the parent is marked
								// as a child with no parent, so it is not created. SyoriNo 3 first
								// subtracts 2 from the free slots. For example, 3 free slots
								// against a childTotal of 3 skips the parent.
								if (monData.SyoriNo == 3) {
									freeSlots -= 2;
								}
								if (freeSlots <= childTotal) {
									isChild = true;
									noParent = true;
								}
							}
						}
						// If this entry's number is another entry's child number, it is created
						// only when a slot already holds that parent with komochi 0. That slot's
						// komochi is then set to 1 to claim it for one child; LinkChildren later
						// resets these values.
						for (int m = 0; m < monsCount; m++) {
							if (i != m) {
								GDCMonData otherData = new GDCMonData ((int)DATA.mons [m].no);
								if (DATA.mons [i].no == otherData.komochi) {
									isChild = true;
									noParent = true;
									for (int l = 13; l < 23; l++) {
										if (mm4.btl_para [l].no == DATA.mons [m].no && mm4.btl_para [l].komochi == 0) {
											Debug.Log ("OYA OK: " + l + "　" + (int)mm4.btl_para [l].no);
											noParent = false;
											mm4.btl_para [l].komochi = 1;
											break;
										}
									}
									break;
								}
							}
						}
						if (isChild) {
							if (!noParent) {
								create = true;
							}
						} else if (useLayout) {
							create = true;
							// The layout x value is negated, both values are scaled by
							// NEAR_CLIP_DEFAULT, and the result is offset by enemy area 0. The
							// next HAITI_DATA entry is read ahead for the following copy.
							pos.x = -(float)haiti.x * NEAR_CLIP_DEFAULT;
							pos.z = (float)haiti.y * NEAR_CLIP_DEFAULT;
							pos.x += bt_area_param.ene_area [0].pos_x;
							pos.z += bt_area_param.ene_area [0].pos_z;
							layoutPos++;
							layoutCount--;
							if (layoutIdx >= 0) {
								haiti = DATA.HAITI_DATA [DATA.HAITI_IDX_DATA [layoutIdx].offset + layoutPos];
							}
						} else {
							// IsSpanMonsterAreaA writes the position and returns whether a place
							// was found; when it finds none, the copy is not created.
							create = IsSpanMonsterAreaA (DATA.mons [i].no, DATA.mons [i].zokusei, ref pos, NULL_Vector3, 0, size, false);
						}
						if (create) {
							// Positions that do not come from the layout, including children, get
							// a random x offset between 0 and 1 from Random.value.
							if (!useLayout) {
								pos.x += Random.value;
							}
							Debug.Log ("モンスター作成 id:" + paraId);
							bt_mons_create (paraId, DATA.mons [i].no, DATA.mons [i].zokusei, pos);
							if (isChild) {
								// Flag bit 1073741824 marks monsters that were created as
								// children.
								bset (ref mm4.btl_para [paraId].flag, 1073741824u);
							}
							// When otori_flg is nonzero, monsters without flag bit 64 start
							// hidden.
							if (Encount.otori_flg != 0 && !btst (mm4.btl_para [paraId].flag, 64u)) {
								bt_chara_visible (mm4.btl_para [paraId], false);
							}
						}
					}
				}
			}
		}
		// Without a layout, each layer is shifted in z by half the gap between its area depth and
		// its front. For example, with area_z 10, pos_z -2 and a MonsterZMAX of 4, front is 2 - 4
		// = -2, so the offset is (10 + 2) * -0.5 = -6.
		if (mm4.btl_haichi_no == 0) {
			for (int n = 0; n < 2; n++) {
				float front = -mm4.bt_area_param.ene_area [n].pos_z - MonsterZMAX (n);
				float offset = (mm4.bt_area_param.ene_area [n].area_z - front) * -0.5f;
				MonsMove (new Vector2 (0f, offset), n);
			}
		}
		MonsterLayer1Move (1f, -1);
		LinkChildren ();
		ChildDump ();
	}

	/// <summary>
	/// Logs each monster slot that bt_find_para resolves; slot i is looked up as id i + 1.
	/// </summary>
	public static void ChildDump ()
	{
		for (int i = 13; i < 23; i++) {
			SB_PARA para = mm4.bt_find_para (i + 1);
			if (para != null) {
				dprintf ("[%2d] ID: %2 NO: %3 OYA: %2 KO: %2\n", new object[] {
					i,
					para.id,
					para.no,
					para.oyamochi,
					para.komochi
				});
			}
		}
	}

	private static GameObject2 GetParaModel (SB_PARA para)
	{
		BattleChara battleChara = mm4.bt_BattleChara (para);
		if (battleChara != null) {
			return battleChara.GetModel ();
		}
		return null;
	}

	/// <summary>
	/// For each entry whose monster data names a child number, the first other entry that is empty
	/// or already holds that number becomes the child. It copies hikisu, zokusei and cnt, and the
	/// modified entry is written back into the array. Because i later reaches that entry, a child
	/// whose own data names a child extends the chain. For example, entry 0 with no 10 and komochi
	/// 11 turns an empty entry 1 into no 11 with the same hikisu.
	/// </summary>
	private static void AddChildMonsters (_S_MONS[] mons, int count)
	{
		for (int i = 0; i < count; i++) {
			_S_MONS parent = mons [i];
			int no = (int)parent.no;
			if (no != 0) {
				int childNo = new GDCMonData (no).komochi;
				if (childNo != 0) {
					for (int j = 0; j < count; j++) {
						if (i != j) {
							_S_MONS target = mons [j];
							if (target.no == 0 || (int)target.no == childNo) {
								target.no = (ushort)childNo;
								target.hikisu = parent.hikisu;
								target.zokusei = parent.zokusei;
								target.cnt = parent.cnt;
								mons [j] = target;
								dprintf ("CHILD ADD: %d %d\n", new object[] {
									childNo,
									j
								});
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Monster slots are 13 to 22, so 0 in komochi or oyamochi means no link. A monster whose data
	/// names a child takes the first other unlinked slot with that number as its child. Any other
	/// monster looks for a slot without a child whose data names this monster's number, and takes
	/// it as its parent. Each slot gets at most one link in each direction.
	/// </summary>
	private static void LinkChild (int index)
	{
		SB_PARA para = mm4.bt_find_para (index + 1);
		if (para == null) {
			return;
		}
		GameObject2 model = GetParaModel (para);
		if (model == null) {
			return;
		}
		int childNo = new GDCMonData (para.no).komochi;
		if (childNo > 0) {
			if (para.komochi != 0) {
				return;
			}
			for (int i = 13; i < 23; i++) {
				SB_PARA other = mm4.bt_find_para (i + 1);
				if (other != null) {
					if (other.oyamochi == 0) {
						if ((int)other.no == childNo) {
							if (para.id != other.id) {
								other.oyamochi = (byte)index;
								para.komochi = (byte)i;
								break;
							}
						}
					}
				}
			}
		} else {
			if (para.oyamochi != 0) {
				return;
			}
			for (int i = 13; i < 23; i++) {
				SB_PARA other = mm4.bt_find_para (i + 1);
				if (other != null && other.komochi == 0) {
					if ((int)para.no == new GDCMonData ((int)other.no).komochi) {
						if (para.id != other.id) {
							other.komochi = (byte)index;
							para.oyamochi = (byte)i;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the parent's position and animation frame to the child. It does nothing when either
	/// model is missing.
	/// </summary>
	private static void SyncChildToParent (SB_PARA child, SB_PARA parent)
	{
		GameObject2 gameObject = GetParaModel (parent);
		if (gameObject == null) {
			return;
		}
		BattleChara battleChara = mm4.bt_BattleChara (child);
		if (battleChara != null) {
			GameObject2 model = battleChara.GetModel ();
			if (model != null) {
				Vector3 pos = gameObject.GetPos ();
				battleChara.SetPos (pos);
				model.SetFrame (gameObject.GetFrame ());
			}
		}
	}

	/// <summary>
	/// All links are reset, including the komochi value of 1 that SetupMonsters uses as a claim,
	/// and then rebuilt slot by slot. For each root, which has a child but no parent, the chain is
	/// walked through komochi. Each descendant's _oyamochi is set to the root's slot, and the
	/// descendant is snapped to the root. The walk ends at komochi 0 or at an empty slot.
	/// </summary>
	private static void LinkChildren ()
	{
		for (int i = 13; i < 23; i++) {
			mm4.btl_para [i].komochi = 0;
			mm4.btl_para [i].oyamochi = 0;
		}
		for (int i = 13; i < 23; i++) {
			LinkChild (i);
		}
		for (int i = 13; i < 23; i++) {
			SB_PARA para = mm4.bt_find_para (i + 1);
			if (para != null && para.oyamochi == 0 && para.komochi != 0) {
				GameObject2 gameObject = GetParaModel (para);
				if (gameObject != null) {
					int childIdx = (int)para.komochi;
					while (true) {
						SB_PARA child = mm4.bt_find_para (childIdx + 1);
						if (child == null) {
							break;
						}
						child._oyamochi = (byte)(para.id - 1);
						SyncChildToParent (child, para);
						childIdx = (int)child.komochi;
						if (childIdx == 0) {
							break;
						}
					}
				}
			}
		}
		UpdateChildPositions ();
	}

	/// <summary>
	/// Acts only when called on a root. The animation goes down the whole chain, except to children
	/// whose SyoriNo is 7, and each animated child also triggers its animation sound through
	/// MONS_ANIME_SE_CALL.
	/// </summary>
	public static void ChildSetAnimNo (SB_PARA para, int animNo, AnimMode animMode)
	{
		if (para != null && para.oyamochi == 0 && para.komochi != 0) {
			GameObject2 gameObject = GetParaModel (para);
			if (gameObject == null) {
				return;
			}
			int childIdx = (int)para.komochi;
			do {
				SB_PARA child = mm4.bt_find_para (childIdx + 1);
				if (child == null) {
					break;
				}
				byte gdv = new GDCMonData ((int)child.no).SyoriNo;
				if (gdv != 7) {
					BattleChara battleChara = mm4.bt_BattleChara (child);
					if (battleChara != null) {
						battleChara.SetAnimNo (animNo, animMode);
						MONS_ANIME_SE_CALL ((ushort)child.no, animNo);
					}
				}
				childIdx = (int)child.komochi;
			} while (childIdx != 0);
		}
	}

	/// <summary>
	/// pos stays zero when the monster has no model. A linked child whose act has a hit bone
	/// reports Hit1Pos2 instead of the model position.
	/// </summary>
	public static void ChildGetPos (SB_PARA para, out Vector3 pos)
	{
		pos = Vector3.zero;
		GameObject2 gameObject = GetParaModel (para);
		if (gameObject == null) {
			return;
		}
		pos = gameObject.GetPos ();
		if (para != null && para.oyamochi != 0 && mm4.bt_work.act [para.id - 1].chara != null && mm4.bt_work.act [para.id - 1].chara.Hit1BoneIdx != null) {
			pos = mm4.bt_work.act [para.id - 1].chara.Hit1Pos2;
		}
	}

	/// <summary>
	/// Attaches an unlinked monster to another slot whose chain of child numbers in monster data
	/// reaches this monster's number, possibly several generations down. If that slot has no child,
	/// the monster links directly. Otherwise it is appended after the last slot in that slot's
	/// komochi chain. In both cases it is snapped to the slot found. Returns true once linked, and
	/// false when para is null, already linked, or no match exists.
	/// </summary>
	public static bool ChildLinkParent (SB_PARA para)
	{
		ChildDump ();
		if (para != null && para.oyamochi == 0 && para.komochi == 0) {
			for (int i = 13; i < 23; i++) {
				SB_PARA other = mm4.bt_find_para (i + 1);
				if (other == null || para.id == other.id) {
					if (other != null) {
						dprintf ("PID: %d PNO: %d P2ID: %d P2NO: %d P2KO: %d\n", new object[] {
							para.id,
							para.no,
							other.id,
							other.no,
							new GDCMonData ((int)other.no).komochi
						});
					}
				} else {
					int no = (int)other.no;
					while (true) {
						no = new GDCMonData (no).komochi;
						if (no == 0) {
							break;
						}
						if ((int)para.no == no) {
							if (other.komochi != 0) {
								int childIdx = (int)other.komochi;
								while (true) {
									SB_PARA child = mm4.bt_find_para (childIdx + 1);
									if (child == null) {
										break;
									}
									childIdx = (int)child.komochi;
									if (childIdx == 0) {
										dprintf ("別の親\n", new object[0]);
										para.oyamochi = (byte)(child.id - 1);
										child.komochi = (byte)(para.id - 1);
										SyncChildToParent (para, other);
										ChildDump ();
										return true;
									}
								}
							} else {
								dprintf ("親\n", new object[0]);
								para.oyamochi = (byte)(other.id - 1);
								other.komochi = (byte)(para.id - 1);
								SyncChildToParent (para, other);
								ChildDump ();
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Moves each linked child to its immediate parent's position. SyoriNo 4, 5 and 6 also copy the
	/// parent's animation frame. Update calls this after the enemies update, so children follow
	/// within the same frame.
	/// </summary>
	private static void UpdateChildPositions ()
	{
		for (int i = 13; i < 23; i++) {
			SB_PARA para = mm4.bt_find_para (i + 1);
			if (para != null && para.oyamochi != 0) {
				GameObject2 model = GetParaModel (para);
				if (model != null) {
					SB_PARA parent = mm4.bt_find_para ((int)para.oyamochi + 1);
					if (parent != null) {
						GameObject2 parentModel = GetParaModel (parent);
						if (parentModel != null) {
							switch (new GDCMonData ((int)para.no).SyoriNo) {
							case 4:
							case 5:
							case 6:
								{
									BattleChara battleChara = mm4.bt_BattleChara (para);
									battleChara.SetPos (parentModel.GetPos ());
									model.SetFrame (parentModel.GetFrame ());
									break;
								}
							default:
								{
									BattleChara battleChara2 = mm4.bt_BattleChara (para);
									battleChara2.SetPos (parentModel.GetPos ());
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A dying root marks every descendant with die_frame 12 and flag2 bit 262144. Descendants that
	/// have flag2 bit 4096 also get jyotai bit 1 and seizon 0. A dying child changes its parent
	/// only when the parent's SyoriNo is 38, which switches both its idle and current animation to
	/// 20.
	/// </summary>
	public static void ChildDie (SB_PARA para)
	{
		if (para != null) {
			if (para.oyamochi == 0 && para.komochi != 0) {
				int childIdx = (int)para.komochi;
				while (true) {
					SB_PARA child = mm4.bt_find_para (childIdx + 1);
					if (child == null) {
						break;
					}
					if (btst (child.flag2, 4096u)) {
						child.jyotai |= 1u;
						child.seizon = 0;
					}
					child.die_frame = 12;
					child.flag2 |= 262144u;
					childIdx = (int)child.komochi;
					if (childIdx == 0) {
						break;
					}
				}
			} else if (para.oyamochi != 0) {
				SB_PARA parent = mm4.bt_find_para ((int)para.oyamochi + 1);
				if (parent == null) {
					return;
				}
				byte gdv = new GDCMonData ((int)parent.no).SyoriNo;
				switch (gdv) {
				case 38:
				{
					BattleChara battleChara = mm4.bt_BattleChara (parent);
					if (battleChara != null) {
						battleChara.SetIdleAnimNo (20);
						battleChara.SetAnimNo (20, AnimMode.ANIM_MODE_DEFAULT);
					}
					break;
				}
				}
			}
		}
	}

	/// <summary>
	/// Layer -1 moves every monster. Layer 0 moves those without flag bit 64, and any other layer
	/// moves those with it. offset.y is applied to z; for example, offset (0, -6) moves a monster
	/// at z 4 to z -2 and stores that position in both pos and keep_pos.
	/// </summary>
	public static void MonsMove (Vector2 offset, int layer)
	{
		for (int i = 13; i < 23; i++) {
			if (mm4.bt_work.act [i].chara != null) {
				if (layer == -1 || (layer != 0 && btst (mm4.bt_work.act [i].para.flag, 64u)) || (layer == 0 && !btst (mm4.bt_work.act [i].para.flag, 64u))) {
					BattleChara battleChara = mm4.bt_work.act [i].chara;
					Vector3 pos = battleChara.GetModel ().GetPos ();
					pos.x += offset.x;
					pos.z += offset.y;
					battleChara.SetPos (pos.x, pos.y, pos.z);
					mm4.bt_work.act [i].keep_pos = (mm4.bt_work.act [i].pos = pos);
				}
			}
		}
	}

	public static void SetEnemyHitEnable (bool enable)
	{
		for (int i = 0; i < s_work.EnemyModels.Count; i++) {
			BattleEnemy battleEnemy = s_work.EnemyModels [i];
			battleEnemy.SetHitEnable (enable);
		}
	}

	/// <summary>
	/// All the work runs on the first MoveNext, before the single yield. The order of steps is
	/// fixed: pcs, then enemies, then child positions that depend on the enemies' new positions,
	/// then tanks, effects and finally the camera.
	/// </summary>
	public static System.Collections.IEnumerator Update ()
	{
		if (s_work != null) {
			mm4.status_disp_set ();
			mm4.bt_BeginDrawing ();
			{
				int i = 0;
				while (i < s_work.PcModels.Count) {
					BattlePc battlePc = s_work.PcModels [i];
					battlePc.Update ();
					battlePc.ScreenPosUpdate ();
					i++;
				}
			}
			{
				int i = 0;
				while (i < s_work.EnemyModels.Count) {
					BattleEnemy battleEnemy = s_work.EnemyModels [i];
					battleEnemy.Update ();
					battleEnemy.UpdateStatus ();
					battleEnemy.ScreenPosUpdate ();
					i++;
				}
			}
			UpdateChildPositions ();
			{
				int i = 0;
				while (i < s_work.TankModels.Count) {
					BattleTank battleTank = s_work.TankModels [i];
					battleTank.Update ();
					battleTank.ScreenPosUpdate ();
					i++;
				}
			}
			{
				// Removing an effect takes it out of the list and shifts later items down, so i
				// advances only when the current effect stays. Effects that already have dFree are
				// stepped over.
				int i = 0;
				while (i < s_work.EffectModels.Count) {
					BattleEffect battleEffect = s_work.EffectModels [i];
					if (!battleEffect.dFree) {
						if (mm4.bt_work.idelCheckCnt > F_V02_AVVI_GF) {
							Debug.LogWarning ("#eff#" + i + "#" + battleEffect.GetName ());
						}
						// A one-time effect is removed at its last or end frame. It is also
						// removed once PlayTime exceeds F_V02_AVVI_GF.
						if (battleEffect.mot_mode == AnimMode.ANIM_MODE_ONETIME) {
							battleEffect.PlayTime++;
							if (battleEffect.GetModel ().IsLastFrameAnim () || battleEffect.GetModel ().IsEndAnim () || battleEffect.PlayTime > F_V02_AVVI_GF) {
								RemoveEffectModel (battleEffect, true);
								continue;
							}
						}
						// A DelayTime of 0 means no timed removal. A DelayTime of 3 counts down to
						// 2 and 1 and removes the effect on the third Update.
						if (battleEffect.DelayTime != 0) {
							if (--battleEffect.DelayTime <= 0) {
								RemoveEffectModel (battleEffect, true);
								continue;
							}
						}
						i++;
					} else {
						i++;
					}
				}
			}
			// If the camera and its target nearly coincide horizontally (squared distance below
			// 0.0001), the target is nudged by 0.001 on x. The nudge is made before tmp is copied,
			// so it persists.
			Vector3 vector = s_currentCamera.Rotate - s_currentCamera.TargetPos;
			vector.y = 0f;
			if (vector.sqrMagnitude < 0.0001f) {
				s_currentCamera.TargetPos.x = s_currentCamera.Rotate.x + 0.001f;
			}
			// tmp saves the camera before the shake and the distance conversion. The restore at
			// the end brings it back, so shake lasts one frame. An unconverted TargetDistance is
			// also converted again each frame.
			CameraSetting tmp = new CameraSetting (s_currentCamera);
			float pow = 0f;
			float pow2 = 0f;
			float[] tbl = new float[] {
				0f,
				0.05f,
				0.2f,
				0.4f
			};
			// Index 0 of the shake counters is never read. Each nonzero counter is decremented,
			// and the highest such index sets the strength from tbl. For example, CamShock
			// [0,5,0,2] gives pow 0.4 and leaves [0,4,0,1].
			for (int c = 1; c < mm4.bt_work.CamShock.Length; c++) {
				if (mm4.bt_work.CamShock [c] != 0) {
					mm4.bt_work.CamShock [c]--;
					pow = tbl [c];
				}
				if (mm4.bt_work.CamShock2 [c] != 0) {
					mm4.bt_work.CamShock2 [c]--;
					pow2 = tbl [c];
				}
			}
			if (s_currentCamera.TargetDistance != 12345f) {
				s_currentCamera.Rotate = cam_calc_position (s_currentCamera.TargetPos, s_currentCamera.Rotate, s_currentCamera.TargetDistance);
				s_currentCamera.TargetDistance = 12345f;
			}
			// The same vertical offset is added to both camera and target, so the view shifts
			// without tilting. FovY is scaled between 1 - pow2 and 1; for example, pow2 0.2 gives
			// a factor between 0.8 and 1.
			float num = randf (pow, -pow) * 3f;
			s_currentCamera.Rotate.y += num;
			s_currentCamera.TargetPos.y += num;
			s_currentCamera.FovY = s_currentCamera.FovY * randf (1f - pow2, 1f);
			ApplyCameraSetting (s_currentCamera, true);
			s_currentCamera.set (tmp);
		}
		yield return 0;
	}
}
