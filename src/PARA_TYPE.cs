/// <summary>
/// SB_PARA.type: 0 a person, 1 a bike ridden on top, 2 a car ridden inside, 3 a monster, 6 the
/// party's own unit that acts on its own.
/// </summary>
public enum PARA_TYPE
{
	JINKAN = 0,
	CAR_TEN = 1,
	CAR_STEP = 2,
	MONSTER = 3,
	CAR_PLAYER = 5,
	PLAYER = 6
}
