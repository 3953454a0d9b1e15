/*
 * Holds one file's data for a row of the CSV output, read from the path in Src, which must be set
 * before any method is called. SetValue fills the file-system fields and sets enable, SetVer
 * copies the file version into ver, and SetHash fills hash with a lowercase hex digest using the
 * algorithm chosen by Form3.HashType. Each method writes only its own fields, so a caller can run
 * any subset of them in any order.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FileList
{
    //csv出力用のクラス
    class Output
    {
        public string Src;
        public string FullName;
        public string DirectoryName;
        public string Name;
        public string Extension;
        public long Length;
        public DateTime CreationTime;
        public DateTime LastWriteTime;
        public DateTime LastAccessTime;
        public FileAttributes Attributes;
        public string hash;
        public string ver;
        public bool enable;
        public string OutString;

        public void SetValue()
        {
            // Any exception, such as a missing path or denied access, clears enable and OutString
            // but leaves the other fields with whatever values they held before.
            try
            {
                FileInfo f = new FileInfo(Src);
                lock (f)
                {
                    //存在はチェック済
                    FullName = f.FullName;
                    DirectoryName = f.DirectoryName;
                    Name = f.Name;
                    Extension = f.Extension;
                    Length = f.Length;
                    CreationTime = f.CreationTime;
                    LastWriteTime = f.LastWriteTime;
                    LastAccessTime = f.LastAccessTime;
                    Attributes = f.Attributes;
                    enable = true;
                    OutString = "";
                }
            }
            catch
            {
                //ファイルが開ける時には全項目取得できる？
                enable = false;
                OutString = "";
            }
        }

        /// <summary>
        /// Exceptions from GetVersionInfo are not caught here and pass to the caller.
        /// </summary>
        public void SetVer()
        {
            System.Diagnostics.FileVersionInfo VersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(Src);
            lock (VersionInfo)
            {
                // When the file has no version resource, ver keeps its previous value, which is
                // null unless it was set earlier.
                if (VersionInfo.FileVersion != null)
                {
                    //バージョン合致チェック済でしか呼ばない
                    ver = VersionInfo.FileVersion;
                    return;
                }
            }
        }
        public void SetHash()
        {
            byte[] digest = new byte[1024]; //ダミー（コンパイルエラー回避目的なので値は代入しない)
            try
            {
                // FileMode.Open throws FileNotFoundException for a missing file; it derives from
                // IOException, so the first catch below turns it into the error text.
                System.IO.FileStream inputStream = new System.IO.FileStream(
            Src, System.IO.FileMode.Open,
            System.IO.FileAccess.Read);

                // HashType values 1 to 6 select MD5, SHA1, SHA256, SHA384, SHA512 and RIPEMD160.
                // Any other value computes nothing, so digest keeps its initial array.
                using (inputStream)
                switch (Form3.HashType)
                {
                    case 1:
                        //MD5CryptoServiceProviderオブジェクトを作成
                        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

                        //digestにハッシュ値が格納される
                        digest = md5.ComputeHash(inputStream);
                        md5.Clear();
                        break;
                    case 2:
                        System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create();
                        digest = sha1.ComputeHash(inputStream);
                        sha1.Clear();
                        break;
                    case 3:
                        System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
                        digest = sha256.ComputeHash(inputStream);
                        sha256.Clear();
                        break;
                    case 4:
                        System.Security.Cryptography.SHA384 sha384 = System.Security.Cryptography.SHA384.Create();
                        digest = sha384.ComputeHash(inputStream);
                        sha384.Clear();
                        break;
                    case 5:
                        System.Security.Cryptography.SHA512 sha512 = System.Security.Cryptography.SHA512.Create();
                        digest = sha512.ComputeHash(inputStream);
                        sha512.Clear();
                        break;
                    case 6:
                        System.Security.Cryptography.RIPEMD160 ripemd160 = System.Security.Cryptography.RIPEMD160.Create();
                        digest = ripemd160.ComputeHash(inputStream);
                        ripemd160.Clear();
                        break;
                }

                // The using block has already disposed the stream by this point, so this second
                // close has no further effect.
                inputStream.Close();

                //アルゴリズムの出力結果は大文字になるので、小文字で出力
                hash = BitConverter.ToString(digest).ToLower().Replace("-", ""); //ハッシュ値を16進数変換して出力
            }
            catch (System.IO.IOException)
            {
                // Errors are stored in hash rather than thrown, so the row can still be written.
                // Exceptions other than these two pass to the caller.
                hash = "Error:ファイルにアクセス出来ません";
            }
            catch (System.UnauthorizedAccessException)
            {
                hash = "Error:ファイルにアクセス出来ません";
            }
            return;
        }
    }
}
