/*
 * Builds a random string of the requested length from 36 digits and lowercase letters, drawing one
 * byte at a time from the cryptographic RandomNumberGenerator.
 */
using System.Text;
using System.Security.Cryptography;
public class PasswordGenerator
{
    private static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyz";
    // ランダムなパスワードを生成するメソッド
    public static string GeneratePassword(int length)
    {
        StringBuilder password = new StringBuilder(length);

        // パスワードを構成するランダムな文字を選択
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[1];
            // 256 % 36 is 4, so limit is 252; bytes 252 to 255 are drawn again, which leaves each
            // character exactly 7 byte values and equal odds.
            int limit = 256 - 256 % passwordChars.Length;
            for (int i = 0; i < length; i++)
            {
                int value;
                do
                {
                    random.GetBytes(buffer);
                    value = buffer[0];
                } while (value >= limit);
                int index = value % passwordChars.Length;
                char randomChar = passwordChars[index];
                password.Append(randomChar);
            }
        }

        return password.ToString();
    }
}
