/// <summary>
/// Four mount slots numbered 0 to 3; START shares 0 with R_Weapon and MAX equals the count.
/// </summary>
internal enum PC_MOUNT
{
  PC_MOUNT_START,
  PC_MOUNT_R_Weapon = 0,
  PC_MOUNT_L_Weapon = 1,
  PC_MOUNT_Origin_Weapon = 2,
  PC_MOUNT_Origin_Weapon2 = 3,
  PC_MOUNT_MAX = 4,
}

internal enum PC_SEX_TYPE
{
  PS_MAN,
  PS_WOMAN,
  PS_OKAMA,
  PS_REIJIN,
}
