using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// ASCII encoding turns every non-ASCII character into '?', so getMD5 hashes such strings alike and
/// Asc returns 63 for them. A null string throws.
/// </summary>
public static class StringHelper {
    /// <summary>
    /// Returns the MD5 hash of the string.
    /// </summary>
    /// <param name="originalString">The string object you are appending this method to.</param>
    /// <returns>Returns a string of ASCII characters for the MD5 hash.</returns>
    public static string getMD5(this String originalString) {

        //Declarations
        MD5CryptoServiceProvider cryptoHandler = new MD5CryptoServiceProvider();

        //Encode the original string into an array of bytes.
        Byte[] originalBytes = System.Text.Encoding.ASCII.GetBytes(originalString);

        //Compute the hash code of the array of bytes.
        Byte[] encodedBytes = cryptoHandler.ComputeHash(originalBytes);

        //Declare a new StringBuilder object to store the results.
        StringBuilder md5 = new StringBuilder();

        //Iterate through result bytes and store in StringBuilder.
        for (int i = 0; i < encodedBytes.Length; i++) {
            // Uppercase hex, two digits per byte: the 16-byte digest gives 32 characters.
            md5.Append(encodedBytes[i].ToString("X2"));
        }

        //Return the MD5 hash as a string.
        return md5.ToString();
    }


    /// <summary>
    /// Returns the ASCII value of the character.
    /// </summary>
    /// <param name="character">The character to return the ASCII value of.</param>
    /// <returns>Returns an integer between 0 and 127.</returns>
    public static int Asc(char character) {

        //Declares and assigns a new ASCIIEncoding object.
        ASCIIEncoding encoding = new ASCIIEncoding();

        //Return the value of the character, after encoding it as an array of single Byte objects.
        return encoding.GetBytes(character.ToString())[0];
    }

    /// <summary>
    /// Returns the ASCII character of a specified number.
    /// </summary>
    /// <param name="asciiCode">An integer between 0 and 255.</param>
    /// <returns>Returns the ASCII character as a String.</returns>
    public static string Chr(int asciiCode) {


        //A check to see if the asciiCode integer passed is between 0 and 255.
        if (asciiCode >= 0 && asciiCode <= 255) {

            //Create new instance of ASCIIEncoding class.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] byteArray = new byte[] { (byte)asciiCode };
            // ASCIIEncoding decodes bytes above 127 as "?", so 128 to 255 all return "?".
            return encoding.GetString(byteArray);
        } else {
            //If the asciiCode parameter is not between 0 and 255, this exception will be thrown.
            throw new Exception("ASCII Code is not valid.");
        }
    }

}
