/*
 * Bundles a file name, crc value and version number into one mutable record.
 */
using UnityEngine;

public class CatalogData
{
    public string m_fname;

    public uint m_crc;

    public int m_ver;

    public CatalogData(string fname, uint crc, int ver)
    {
        this.m_fname = fname;
        this.m_crc = crc;
        this.m_ver = ver;
    }

    /// <summary>
    /// Leaves the name null and the crc and version zero.
    /// </summary>
    public CatalogData()
    {
    }
}
