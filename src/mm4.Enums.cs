/*
 * Enumerations nested in mm4: the steps of an action task, the behaviour kinds chosen while
 * confused, and the three weather states.
 */
using valnetor;
using UnityEngine;

public partial class mm4 {
	public enum ExpandTag
    {
        None
    }


	enum KODO_TASK
    {
		KODO_INIT,
		MSKIL_INIT,
		MSKIL_MAIN,
		TSKIL_INIT,
		TSKIL_MAIN,
		COMM_SET,
		KODO_START,
		KODO_END
	}
	enum PC_KONRAN_TYPE
    {
		RAN_BOO,
		RAN_SAKEBU,
		RAN_WAMEKU,
		RAN_NAKU,
		RAN_NERU,
		RAN_YUWAKU,
		RAN_BASAKU,
		RAN_SUTERU,
		RAN_NUGU,
		RAN_ORIRU,
		RAN_YOBU,
		RAN_TAIATARI,
		RAN_NIGE_MON,
		RAN_JIBAKU,
		RAN_POCHI_1,
		RAN_POCHI_2,
		RAN_POCHI_3,
		RAN_POCHI_4,
		RAN_POCHI_5,
		RAN_MERON1,
		RAN_MERON2,
		RAN_MERON3,
		RAN_MERON4,
		RAN_NIGE_PC,
		RAN_RANSYA,
		RAN_DOUGU,
		RAN_BLADE,
		RAN_PANDA,
		/// <summary>
		/// Marks the end of the list. Its value, 28, equals the number of behaviours before it.
		/// </summary>
		RAN_MAX
	}
	public enum WEATHER
    {
		WEATHER_SUN,
		WEATHER_RAIN,
		WEATHER_SNOW
	}
}
