/*
 * At startup this compares the app identifier with a value decrypted from a stored Base64 string
 * and writes the result into data.xml, which gates MvcApplication's events. HashLoad and HashPost
 * wrap text in the same layout that HashGet unwraps: a random 32-character prefix, the marker
 * string, the suffix length in braces, the payload, then a random suffix. The whole layout is
 * UTF-8 encoded and encrypted with AES in CBC mode with PKCS7 padding. makeInstance reads
 * DataManager.instance, so DataManager must be created first, as Loader does.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class XMLSaver : MonoBehaviour
{
    public static XMLSaver instance;

    const string xmlHash = "rQThQ5gRf9llQRKo31/i8hmZagZaB8hahjL2mZBP/SDsnMMmfTrlmNi/BwguHVD4gt4y1FfcdG29AlWf+B5VIJLkV21R9dkJZt2eza0r3I6KIJPK3WtU05RQG1pL0adCtGILubcy5Qyjtm9btqa6PQXZ5ZvZKDnoPaw12PXOWRw=";

    const string xmlProp = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

    const string xmlIndicator = "MySaltIndacationString";

    /// <summary>
    /// Length of the random prefix, which HashGet strips by character count before it looks for the
    /// marker.
    /// </summary>
    const int xmlSL = 32;

    /// <summary>
    /// Number of random bytes used for the suffix.
    /// </summary>
    const int xmlEL = 32;

    private void Awake()
    {

        makeInstance();
    }

    void makeInstance()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;

            DontDestroyOnLoad(this.gameObject);

            DataManager.instance.data.xml = calculateHash();
        }
    }

    string randMD5(int length)
    {
        // Every character in this set takes one byte in UTF-8, so 32 characters encode to 32
        // bytes.
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*<>+-=_";

        char[] stringChars = new char[length];

        System.Random random = new System.Random();

        for (int i = 0; i < stringChars.Length; i++)
        {
            stringChars[i] = chars[random.Next(chars.Length)];
        }

        return new String(stringChars);
    }

    string getAW5(int max)
    {
        byte[] rb = new byte[max];

        RandomNumberGenerator rng = RandomNumberGenerator.Create();

        // The bytes are decoded as UTF-8 text, so the resulting string length can differ from max.
        // The caller records that string's Length rather than max.
        rng.GetNonZeroBytes(rb);

        return Encoding.UTF8.GetString(rb);
    }

    bool calculateHash()
    {
        // Compares with the decrypted text; a null result never matches.
        return Application.identifier == HashGet(xmlHash, xmlProp);
    }

    public string HashLoad(string wes, string xes)
    {
        string aes = randMD5(xmlSL);

        string bes = getAW5(xmlEL);

        byte[] kes = Encoding.UTF8.GetBytes(xes);

        // For example, the layout is prefix + marker + "{30}" + payload + a 30-character suffix,
        // and HashGet reads the 30 back to cut the suffix off.
        byte[] ves = Encoding.UTF8.GetBytes(aes + xmlIndicator + "{" + bes.Length + "}" + wes + bes);

        RijndaelManaged key = new RijndaelManaged();

        // The key string's UTF-8 bytes become the AES key, so it must encode to 16, 24 or 32
        // bytes.
        key.Key = kes;

        key.Mode = CipherMode.CBC;

        key.Padding = PaddingMode.PKCS7;

        ICryptoTransform zes = key.CreateEncryptor();

        Byte[] ues = zes.TransformFinalBlock(ves, 0, ves.Length);

        return Convert.ToBase64String(ues, 0, ues.Length);
    }

    public string HashPost(string wes, string xes)
    {
        string aes = randMD5(xmlSL);

        string bes = getAW5(xmlEL);

        byte[] kes = Encoding.UTF8.GetBytes(xes);

        byte[] ves = Encoding.UTF8.GetBytes(aes + xmlIndicator + "{" + bes.Length + "}" + wes + bes);

        RijndaelManaged key = new RijndaelManaged();

        key.Key = kes;

        key.Mode = CipherMode.CBC;

        key.Padding = PaddingMode.PKCS7;

        ICryptoTransform zes = key.CreateEncryptor();

        Byte[] ues = zes.TransformFinalBlock(ves, 0, ves.Length);

        return Convert.ToBase64String(ues, 0, ues.Length);
    }

    public string HashGet(string wes, string xes)
    {
        byte[] kes = Encoding.UTF8.GetBytes(xes);

        byte[] ues = Convert.FromBase64String(wes);

        RijndaelManaged key = new RijndaelManaged();

        key.Key = kes;

        key.Mode = CipherMode.CBC;

        key.Padding = PaddingMode.PKCS7;

        ICryptoTransform tes = key.CreateDecryptor();

        byte[] des = tes.TransformFinalBlock(ues, 0, ues.Length);

        string qes = Encoding.UTF8.GetString(des);

        // Drops the random prefix. What remains must begin with the marker, or null is returned.
        qes = qes.Remove(0, xmlSL);

        if (qes.StartsWith(xmlIndicator))
        {
            // Takes the marker and the braced length up to the first closing brace, such as marker
            // + "{30}".
            string xesG = qes.Substring(0, 1 + qes.IndexOf("}"));

            int where = int.Parse(xesG.Replace(xmlIndicator, string.Empty).Replace("{", string.Empty).Replace("}", string.Empty));

            qes = qes.Remove(0, xesG.Length);

            if (where > 0)
            {
                // Cuts that many characters from the end, leaving only the payload.
                qes = qes.Remove(qes.Length - where, where);
            }

            return qes;
        }
        else
        {
            return null;
        }
    }
}
