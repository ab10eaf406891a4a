/*
 * Reads and writes game data under Unity's persistent data and temporary cache folders as raw
 * bytes, JSON, XML or PNG, optionally scrambled. Cryption derives a 32-bit state from a seed and
 * pass, then XORs each byte with the low byte of successive xorshift steps, so running it again
 * from a fresh instance restores the data. CryptStream and CryptMemoryStream apply that keystream
 * as bytes pass through, and CreateStream/CreateStreamCache choose plain or scrambled streams by
 * whether a pass is given. JSON and simple byte helpers default to CRYPT_PASS while XML defaults
 * to none, so a file must be read with the pass and folder it was written with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using LitJson;
using UnityEngine;

/// <summary>
/// One instance is one keystream position: each XorShift128 read advances it, so scrambling and
/// unscrambling must both start from a new instance and process bytes in the same order.
/// </summary>
public class Cryption
{
    /// <summary>
    /// Holds the derived key first and then serves as the running xorshift state.
    /// </summary>
    private uint _key;

    public Cryption(uint seed, string pass)
    {
        // Bitwise reflected CRC-32 loop with seed as the polynomial: start from all ones, fold in
        // each pass byte low bit first, shift right eight times XORing in seed whenever the
        // dropped bit is 1, then invert at the end.
        uint key = 0xFFFFFFFF;
        // Encoding.ASCII turns any non-ASCII character into '?', so passes differing only in such
        // characters give the same key.
        foreach (byte b in Encoding.ASCII.GetBytes(pass))
        {
            // NUL bytes are skipped, so a pass with embedded NUL characters keys the same as one
            // without them.
            if (b == 0) continue;
            key = key ^ b;
            for (int j = 0; j < 8; ++j)
            {
                if ((key & 0x00000001) != 0)
                {
                    key = (key >> 1) ^ seed;
                }
                else
                {
                    key = key >> 1;
                }
            }
        }
        _key = key ^ 0xFFFFFFFF;
    }

    public byte XorShift128
    {
        get
        {
            // 32-bit xorshift with shifts 13, 17, 5, returning only the low byte. From state 1:
            // 1^(1<<13)=0x2001, >>17 adds nothing, 0x2001^(0x2001<<5)=0x42021, so 0x21 is returned
            // and 0x42021 kept.
            uint key = _key;
            key ^= key << 13;
            key ^= key >> 17;
            key ^= key << 5;
            _key = key;
            return (byte)key;
        }
    }

    public void Filtering(byte[] data, int offset = 0, int count = -1)
    {
        // With count -1 the range runs from offset to the array's end; otherwise count becomes the
        // end index, clamped. Example: offset 4, count 10, length 12 gives end 14, clamped to 12,
        // so bytes 4..11 are filtered and eight keystream bytes are consumed.
        if (count == -1)
        {
            count = data.Length;
        }
        else
        {
            count += offset;
            if (count > data.Length) count = data.Length;
        }

        for (; offset < count; ++offset)
        {
            data[offset] ^= XorShift128;
        }
    }

    public byte[] Filter(byte[] data)
    {
        // Returns a new array and leaves data untouched, unlike Filtering, which works in place;
        // both consume one keystream byte per input byte.
        byte[] rv = new byte[data.Length];
        for (int i = 0; i < data.Length; ++i)
        {
            rv[i] = (byte)(data[i] ^ XorShift128);
        }
        return rv;
    }

    public static void Filtering(byte[] data, uint seed, string pass)
    {
        // Each static call builds a fresh instance, so the keystream restarts; calling it twice
        // with the same seed and pass restores the original bytes.
        var c = new Cryption(seed, pass);
        c.Filtering(data);
    }

    public static byte[] Filter(byte[] data, uint seed, string pass)
    {
        var c = new Cryption(seed, pass);
        return c.Filter(data);
    }
}

/// <summary>
/// FileStream whose bytes are XORed with one keystream as they pass; the keystream advances with
/// bytes processed, not with file position, so it only lines up when the file is read or written
/// from its start in order.
/// </summary>
public class CryptStream : FileStream
{
    private Cryption _cryption;

    public CryptStream(string path, FileMode mode, uint seed, string pass) : base(path, mode)
    {
        _cryption = new Cryption(seed, pass);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Scrambles the caller's buffer in place before writing, so after Write the caller's array
        // holds the scrambled bytes.
        _cryption.Filtering(buffer, offset, count);
        base.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value)
    {
        // Consumes one keystream byte, the same as one byte through Write, so single-byte and
        // block writes can be mixed.
        base.Write(new byte[] { (byte) (value ^ _cryption.XorShift128) }, 0, 1);
    }

    public override int Read(byte[] array, int offset, int count)
    {
        int rv = base.Read(array, offset, count);
        // Unscrambles the requested range of array in place after base.Read has filled it.
        _cryption.Filtering(array, offset, count);
        return rv;
    }

    public override int ReadByte()
    {
        byte[] buffer = new byte[1];
        // At end of stream returns -1 without taking a keystream byte.
        if (base.Read(buffer, 0, 1) == 1)
        {
            return buffer[0] ^ _cryption.XorShift128;
        }
        return -1;
    }
}

/// <summary>
/// Same scheme over an existing array; MemoryStream(byte[]) cannot grow, and Read copies out of it,
/// so the source array stays scrambled while the caller gets plain bytes.
/// </summary>
public class CryptMemoryStream : MemoryStream
{
    private Cryption _cryption;

    public CryptMemoryStream(byte[] buffer, uint seed, string pass) : base(buffer)
    {
        _cryption = new Cryption(seed, pass);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        _cryption.Filtering(buffer, offset, count);
        base.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value)
    {
        base.Write(new byte[] { (byte)(value ^ _cryption.XorShift128) }, 0, 1);
    }

    public override int Read(byte[] array, int offset, int count)
    {
        int rv = base.Read(array, offset, count);
        _cryption.Filtering(array, offset, count);
        return rv;
    }

    public override int ReadByte()
    {
        byte[] buffer = new byte[1];
        if (base.Read(buffer, 0, 1) == 1)
        {
            return buffer[0] ^ _cryption.XorShift128;
        }
        return -1;
    }
}


public class UserIO
{
    // 暗号化用Seed
    private const uint CRYPT_SEED = 951724884;

    // 暗号化用パスワード
    private const string CRYPT_PASS = "Yhg3U1oa";

    //--------------------------------------------------------------
    // ファイル名
    public static string documentPath
    {
        // The trailing slash lets file names be appended directly; FileStream does not create
        // missing subfolders named in file_name.
        get { return Application.persistentDataPath + "/"; }
    }

    public static string cachePath
    {
        get { return Application.temporaryCachePath + "/"; }
    }
    
    //--------------------------------------------------------------
    // byte配列を入力用に変換する
    public static Stream CreateStream(byte[] buffer, string pass = null)
    {
        Stream stream;
        if (pass == null)
        {
            // With no pass the bytes are read as given; with one, CryptMemoryStream unscrambles
            // them from the first byte read.
            stream = new MemoryStream(buffer);
        }
        else
        {
            stream = new CryptMemoryStream(buffer, CRYPT_SEED, pass);
        }
        return stream;
    }

    // ファイルを入出力用に変換する
    public static Stream CreateStream(string file_name, bool is_write, string pass = null)
    {
        // Both branches differ only in the stream type. FileMode.Create makes or truncates the
        // file; FileMode.Open throws FileNotFoundException, an IOException, when it is missing,
        // which the Load helpers turn into null.
        Stream stream;
        if (pass == null)
        {
            var path = documentPath + file_name;
            FileMode mode;
            if (is_write)
            {
                mode = FileMode.Create;
            }
            else
            {
                mode = FileMode.Open;
            }
            stream = new FileStream(path, mode);
        }
        else
        {
            var path = documentPath + file_name;
            FileMode mode;
            if (is_write)
            {
                mode = FileMode.Create;
            }
            else
            {
                mode = FileMode.Open;
            }
            stream = new CryptStream(path, mode, CRYPT_SEED, pass);
        }
        return stream;
    }

    
    public static Stream CreateStreamCache(string file_name, bool is_write, string pass = null)
    {
        // Same as CreateStream, but under cachePath.
        Stream stream;
        if (pass == null)
        {
            var path = cachePath + file_name;
            FileMode mode;
            if (is_write)
            {
                mode = FileMode.Create;
            }
            else
            {
                mode = FileMode.Open;
            }
            stream = new FileStream(path, mode);
        }
        else
        {
            var path = cachePath + file_name;
            FileMode mode;
            if (is_write)
            {
                mode = FileMode.Create;
            }
            else
            {
                mode = FileMode.Open;
            }
            stream = new CryptStream(path, mode, CRYPT_SEED, pass);
        }
        return stream;
    }

    //--------------------------------------------------------------
    // ファイルにバイナリーを簡易保存する
    public static void SaveSimple(string file_name, byte[] buffer, string pass = CRYPT_PASS)
    {
        // Scrambles a copy with a fresh keystream, then writes the whole buffer; pass null writes
        // the bytes as given. No exceptions are caught here, and LoadSimple with the same pass
        // reads it back.
        BinaryWriter stream = new BinaryWriter(new FileStream(documentPath + file_name, FileMode.Create));
        if (pass != null)
        {
            buffer = Cryption.Filter(buffer, CRYPT_SEED, pass);
        }
        stream.Write(buffer, 0, buffer.Length);
        stream.Close();
    }

    public static void SaveSimpleCache(string file_name, byte[] buffer, string pass = CRYPT_PASS)
    {
        // Cache-folder twin of SaveSimple, read back by LoadSimpleCache.
        BinaryWriter stream = new BinaryWriter(new FileStream(cachePath + file_name, FileMode.Create));
        if (pass != null)
        {
            buffer = Cryption.Filter(buffer, CRYPT_SEED, pass);
        }
        stream.Write(buffer, 0, buffer.Length);
        stream.Close();
    }

    //--------------------------------------------------------------
    // ファイルからバイナリーを簡易読み込みする
    public static byte[] LoadSimple(string file_name, string pass = CRYPT_PASS)
    {
        FileStream stream = new FileStream(documentPath + file_name, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);
        // Reads the whole file, then unscrambles it with a fresh keystream; a missing file throws,
        // since nothing is caught here.
        var rv = reader.ReadBytes((int)stream.Length);
        reader.Close();
        if (pass != null)
        {
            rv = Cryption.Filter(rv, CRYPT_SEED, pass);
        }
        return rv;
    }

    public static byte[] LoadSimpleCache(string file_name, string pass = CRYPT_PASS)
    {
        FileStream stream = new FileStream(cachePath + file_name, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);
        // Cache-folder twin of LoadSimple.
        var rv = reader.ReadBytes((int)stream.Length);
        reader.Close();
        if (pass != null)
        {
            rv = Cryption.Filter(rv, CRYPT_SEED, pass);
        }
        return rv;
    }

    //--------------------------------------------------------------
    private static byte[] LoadFile(string file)
    {
        // Reads the whole file unscrambled; exceptions are left to LoadTexture's handlers.
        FileStream stream = new FileStream(file, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);
        var byValue = reader.ReadBytes((int)reader.BaseStream.Length);
        reader.Close();
        return byValue;
    }

    public static Texture2D LoadTexture(string file_name)
    {
        try
        {
            var byValue = LoadFile(documentPath + file_name);
            if (byValue == null) return null;

            // LoadImage replaces the 0x0 size with the image's own dimensions.
            Texture2D tex = new Texture2D(0, 0);
            tex.LoadImage(byValue);
	        return tex;
        }
        catch (IOException)
        {
        }
        catch (IsolatedStorageException)
        {
        }
        // A missing file or storage error ends here as null; other exceptions reach the caller.
        return null;
    }

    //--------------------------------------------------------------
    public static void SaveTexture(Texture2D tex)
    {
        byte[] pn = tex.EncodeToPNG();

        // The name is local time to the second, so two saves in the same second share a name, and
        // the later replaces the earlier through FileMode.Create.
        string path = System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".png";
        FileStream stream;

        stream = new FileStream(documentPath + path, FileMode.Create);

	    stream.Write(pn, 0, pn.Length);
	    stream.Close();
    }

    public static void SaveTexture(Texture2D tex, string path)
    {
        // Same as the overload above, with a caller-chosen name relative to documentPath and
        // written unscrambled.
        byte[] pn = tex.EncodeToPNG();
        FileStream stream;

        stream = new FileStream(documentPath + path, FileMode.Create);

	    stream.Write(pn, 0, pn.Length);
	    stream.Close();
    }

    //--------------------------------------------------------------
    private static void _SaveXML<T>(Stream stream, T obj) where T : class
    {
        StreamWriter sw = new StreamWriter(stream, Encoding.UTF8);
        XmlSerializer xs = new XmlSerializer(typeof(T));
        xs.Serialize(sw, obj);
        // The stream is closed here, so callers of SaveXML(Stream, ...) get it back closed.
        stream.Close();
    }

    //--------------------------------------------------------------
    private static T _LoadXML<T>(Stream stream) where T : class
    {
        StreamReader sr = new StreamReader(stream, Encoding.UTF8);
        XmlReaderSettings settings = new XmlReaderSettings();
        // A document containing a DTD raises XmlException, which LoadXML catches; with no
        // resolver, no external resources are fetched.
        settings.ProhibitDtd = true;
        settings.XmlResolver = null;
        //デシリアライズ（XMLをC#のオブジェクトにする）
        XmlSerializer xs = new XmlSerializer(typeof(T));
        var obj = xs.Deserialize(XmlReader.Create(sr, settings)) as T;

        // Closes the caller's stream after a successful read, including for LoadXML(Stream).
        stream.Close();

        return obj;
    }

    //--------------------------------------------------------------
    public static int[] GetBackupNumbers(string file_name, int max, bool bSave)
    {
        // Builds one SFN per slot 1..max, each holding the last write time of documentPath
        // file_name+slot, or MinValue when that file is missing; max 0 yields an empty array.
        List<SFN> l = new List<SFN>(max);
        for (int i = 0; i < max; ++i)
        {
            l.Add(new SFN(file_name, i + 1));
        }
        // Saving sorts oldest first, so missing slots and then the oldest file lead, giving the
        // slot to overwrite; loading sorts newest first. List.Sort is unstable, so slots with
        // equal stamps, such as several missing ones, may come in any order.
        l.Sort(delegate(SFN cx, SFN iy)
               {
                   int n = DateTime.Compare(cx.stamp, iy.stamp);
                   return bSave ? n : -n;
               });
        int[] v = new int[max];
        for (int i = 0; i < max; ++i)
        {
            int n = l[i].no;
            // When loading, missing slots are negated. Example: file_name "save", max 3, save1 at
            // 10:00, save2 missing, save3 at 9:00: saving gives [2,3,1], loading gives [1,3,-2].
            if (! bSave && ! l[i].is_file)
            {
                n = -n;
            }
            v[i] = n;
        }
        return v;
    }

    //--------------------------------------------------------------
    private class SFN
    {
        public int no
        {
            get;
            private set;
        }

        public DateTime stamp
        {
            get;
            private set;
        }

        public bool is_file
        {
            get
            {
               // MinValue is the marker the constructor sets for a missing file.
               return stamp != DateTime.MinValue;
            }
        }

        public string name(string prefix)
        {
            return prefix + no;
        }

        public SFN(string name, int i)
        {
            no = i;
            // The slot number is appended to the prefix, so "save" and 2 check "save2", looked up
            // only under documentPath.
            name += i;
            stamp = UserIO.IsExists(name) ? UserIO.GetTimeStamp(name) : DateTime.MinValue;
        }
    }

    //--------------------------------------------------------------
    public static bool SaveJson<T>(string file_name, T obj, string pass = CRYPT_PASS, Encoding encode = null) where T : class
    {
        bool rv = true;
        try
        {
            // Serializes with LitJson and writes through CreateStream, so with the default pass
            // the file on disk is scrambled JSON; pass null writes plain text.
            string json = JsonMapper.ToJson(obj);
            var fs = CreateStream(file_name, true, pass);
            StreamWriter sw = null;

            if (encode == null)
            {
                // Encoding.UTF8 writes a byte order mark, which the StreamReader in LoadJson
                // recognises and drops.
                sw = new StreamWriter(fs, Encoding.UTF8);
            }
            else
            {
                sw = new StreamWriter(fs, encode);
            }
            sw.Write(json);
            sw.Close();
            fs.Close();
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            // Only IOException and IsolatedStorageException become false; other exceptions reach
            // the caller.
            rv = false;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            rv = false;
        }
        return rv;
    }

    public static bool SaveJsonCache<T>(string file_name, T obj, string pass = CRYPT_PASS, Encoding encode = null) where T : class
    {
        bool rv = true;
        try
        {
            string json = JsonMapper.ToJson(obj);
            // Cache-folder twin of SaveJson, read back by LoadJsonCache.
            var fs = CreateStreamCache(file_name, true, pass);
            StreamWriter sw = null;

            if (encode == null)
            {
                sw = new StreamWriter(fs, Encoding.UTF8);
            }
            else
            {
                sw = new StreamWriter(fs, encode);
            }
            sw.Write(json);
            sw.Close();
            fs.Close();
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            rv = false;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            rv = false;
        }
        return rv;
    }

    //--------------------------------------------------------------
    public static T LoadJson<T>(string file_name, string pass = CRYPT_PASS) where T : class
    {
        T obj = null;
        try
        {
            // A missing file surfaces as FileNotFoundException, an IOException, so the result is
            // null rather than an exception.
            Stream fs = CreateStream(file_name, false, pass);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);

            string doc = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            // Parsing happens after the streams close, and its failures are not among the caught
            // types.
            obj = JsonMapper.ToObject<T>(doc);
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            obj = null;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            obj = null;
        }
        return obj;
    }

    public static T LoadJsonCache<T>(string file_name, string pass = CRYPT_PASS) where T : class
    {
        T obj = null;
        try
        {
            // Cache-folder twin of LoadJson.
            Stream fs = CreateStreamCache(file_name, false, pass);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);

            string doc = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            obj = JsonMapper.ToObject<T>(doc);
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            obj = null;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            obj = null;
        }
        return obj;
    }

    //--------------------------------------------------------------
    public static bool SaveXML<T>(string file_name, T obj, string pass = null) where T : class
    {
        bool rv = true;
        try
        {
            // The pass defaults to null, so XML files are plain unless a pass is given, unlike the
            // JSON helpers.
            _SaveXML<T>(CreateStream(file_name, true, pass), obj);
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            rv = false;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            rv = false;
        }
        catch (XmlException e)
        {
            Debug.Log(file_name + " " + e.Message);
            rv = false;
        }
        return rv;
    }

    public static bool SaveXML<T>(Stream stream, T obj) where T : class
    {
        bool rv = true;
        try
        {
            _SaveXML<T>(stream, obj);
        }
        catch (IOException e)
        {
            // Only the stream is known here, so errors are logged without a file name.
            Debug.Log(e.GetType().Name);
            rv = false;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(e.Message);
            rv = false;
        }
        catch (XmlException e)
        {
            Debug.Log(e.Message);
            rv = false;
        }
        return rv;
    }

    //--------------------------------------------------------------
    public static T LoadXML<T>(string file_name, string pass = null) where T : class
    {
        T obj = null;
        try
        {
            // InvalidOperationException is also caught because XmlSerializer reports malformed or
            // mismatched content through it.
            obj = _LoadXML<T>(CreateStream(file_name, false, pass));
        }
        catch (IOException e)
        {
            Debug.Log(file_name + " " + e.GetType().Name);
            obj = null;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(file_name + " " + e.Message);
            obj = null;
        }
        catch (XmlException e)
        {
            Debug.Log(file_name + " " + e.Message);
            obj = null;
        }
        catch (InvalidOperationException e)
        {
            Debug.Log(file_name + " " + e.Message);
            obj = null;
        }
        return obj;
    }

    public static T LoadXML<T>(Stream stream) where T : class
    {
        T rv = null;
        try
        {
            rv = _LoadXML<T>(stream);
        }
        catch (IOException e)
        {
            Debug.Log(e.GetType().Name);
            rv = null;
        }
        catch (IsolatedStorageException e)
        {
            Debug.Log(e.Message);
            rv = null;
        }
        catch (XmlException e)
        {
            Debug.Log(e.Message);
            rv = null;
        }
        catch (InvalidOperationException e)
        {
            Debug.Log(e.Message);
            rv = null;
        }
        return rv;
    }


    //--------------------------------------------------------------
    public static void DeleteFile(string file_name)
    {
        // The cache folder is checked first and only the first match is deleted, so a name present
        // in both folders keeps its documentPath copy; nothing happens if neither exists.
        var fileInfo = new FileInfo(cachePath + file_name);
        if (fileInfo.Exists)
        {
            fileInfo.Delete();
            return;
        }
        fileInfo = new FileInfo(documentPath + file_name);
        if (fileInfo.Exists)
        {
            fileInfo.Delete();
            return;
        }
    }

    //--------------------------------------------------------------
    public static bool IsExists(string file_name)
    {
        // Looks only under documentPath, so files that exist only in the cache report false.
        return File.Exists(documentPath + file_name);
    }

    //--------------------------------------------------------------
    public static DateTime GetTimeStamp(string file_name)
    {
        // For a missing file File.GetLastWriteTime returns a fixed placeholder time rather than
        // throwing, which is why SFN checks IsExists first.
        return File.GetLastWriteTime(documentPath + file_name);
    }

    //--------------------------------------------------------------
    public static string ToXMLString<T>(T obj) where T : class
    {
        string rv = null;
        var stream = new MemoryStream();
        var sw = new StreamWriter(stream, Encoding.UTF8);
        XmlSerializer xs = new XmlSerializer(typeof(T));
        xs.Serialize(sw, obj);
        // Flush moves the writer's buffered text into the MemoryStream, and the seek rewinds it so
        // the reader sees everything from the start, including the byte order mark it drops.
        sw.Flush();
        stream.Seek(0, SeekOrigin.Begin);
        var sr = new StreamReader(stream);
        rv = sr.ReadToEnd();
        stream.Close();
        return rv;
    }

    //--------------------------------------------------------------
    public static void CryptionFiltering(byte[] byValue, string pass)
    {
        // Filters byValue in place with a fresh keystream from CRYPT_SEED, so the same call both
        // scrambles and unscrambles; a null pass leaves the bytes unchanged, as with the other
        // helpers.
        if (pass != null)
        {
            Cryption.Filtering(byValue, CRYPT_SEED, pass);
        }
    }

}
