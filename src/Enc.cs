/*
 * Offers Code overloads for string, float, int and bool, each of which returns its argument
 * unchanged. Alongside them, a static 256-byte table StringKey is computed from a key string by
 * Init and read by KeyItem.
 */
using UnityEngine;
using System.Text;

public class Enc : MonoBehaviour {

    static byte[] StringKey;

    static void Init() {
        Encoding unicode = Encoding.UTF8;
        byte[] passBytes = unicode.GetBytes("PLACEHOLDER_KEY");

        int keyLength = passBytes.Length;

        // The table starts as the values 0 to 255 in order; the next loop mixes in key bytes,
        // cycling through the key with i % keyLength.
        StringKey = new byte[256];
        for (int i = 0; i < 256; i++) {
            StringKey[i] = (byte)i;
        }

        int j = 0;
        for (int i = 0; i < 256; i++) {
            j = (j + StringKey[i] + passBytes[i % keyLength]) % 256;
            Swap(StringKey[i], StringKey[j]);
        }
    }

    static void Swap(byte a, byte b) {
        byte temp = a;
        a = b;
        b = temp;
    }

    static byte KeyItem() {
        int i = 0;
        int j = 0;

        i = (i + 1) % 256;
        j = (j + StringKey[i]) % 256;
        Swap(StringKey[i], StringKey[j]);
        return StringKey[(StringKey[i] + StringKey[j]) % 256];
    }

    public static string Code(string input) {
        return input;
    }

    public static float Code(float input) {
        return input;
    }

    public static int Code(int input) {
        return input;
    }

    public static bool Code(bool input) {
        return input;
    }
}
