/// <summary>
/// Quest categories and scroll modes, each numbered implicitly from 0 in declared order.
/// </summary>
public enum QUEST_CATEGO
{
  TUTORIAL,
  QUEST,
  SEARCH,
  DAILY,
  WEEKLY,
  MONTHLY,
  LEGEND,
  DANGEROUS,
  GUERRILLA,
}

public enum SCROLL_TYPE
{
  NORMAL,
  CURSOR,
}
