/*
 * Serializable record of no, tank, grp and tairetu whose fields carry SerializeField for Unity
 * serialization. The default constructor zeroes them, the four-argument one takes each value, and
 * the copy constructor and set copy all four from another instance, which must not be null.
 */
using System;
using UnityEngine;

[Serializable]
public class _S_PLAYER
{
    public _S_PLAYER()
    {
        no = 0;
        tank = 0;
        grp = 0;
        tairetu = 0;
    }

    public _S_PLAYER(Int16 playerNo, SByte tankNo, Byte grpNo, Byte tairetuNo)
    {
        no = playerNo;
        tank = tankNo;
        grp = grpNo;
        tairetu = tairetuNo;
    }

    public _S_PLAYER(_S_PLAYER src)
    {
        set(src);
    }

    public void set(_S_PLAYER src)
    {
        no = src.no;
        tank = src.tank;
        grp = src.grp;
        tairetu = src.tairetu;
    }

    [SerializeField]
    public int no;

    [SerializeField]
    public sbyte tank;

    [SerializeField]
    public byte grp;

    [SerializeField]
    public byte tairetu;
}
