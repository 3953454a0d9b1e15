/*
 * xUnit tests drive Output and Form3.WriteCsv against files in fresh temporary folders. Each test
 * sets the static Form3.HashType first, since SetHash and WriteCsv read it. The CSV test reads
 * rows back through Fields and checks the header, row count, quoting, hash and version columns.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Xunit;

namespace FileList
{
    public class OutputTests
    {
        //テスト用の一時フォルダ
        static string NewDir()
        {
            // GetRandomFileName gives a new name per call, so tests do not share folders.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Each case hashes a file holding the three bytes abc and expects the lowercase hex digest
        /// for that HashType index.
        /// </summary>
        [Theory]
        [InlineData(2, "a9993e364706816aba3e25717850c26c9cd0d89d")]
        [InlineData(3, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
        [InlineData(4, "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7")]
        [InlineData(5, "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f")]
        [InlineData(6, "8eb208f7e05d987a9b044a8e98c6b087f15a0bfc")]
        public void SetHashGivesDigestOfHashType(int type, string digest)
        {
            Output o = new Output { Src = Path.Combine(NewDir(), "a.txt") };
            File.WriteAllText(o.Src, "abc");
            Form3.HashType = type;
            o.SetHash();
            Assert.Equal(digest, o.hash);
        }

        [Fact]
        public void SetHashOnFolderGivesError()
        {
            Output o = new Output { Src = NewDir() };
            Form3.HashType = 1;
            o.SetHash();
            // Hashing a folder path stores this fixed error text in hash instead of throwing.
            Assert.Equal("Error:ファイルにアクセス出来ません", o.hash);
        }

        [Fact]
        public void SetValueDisablesMissingFile()
        {
            Output o = new Output { Src = Path.Combine(NewDir(), "a.txt") };
            o.SetValue();
            Assert.False(o.enable);
        }

        //csvの1行を""で囲まれた項目に分ける
        static string[] Fields(string line)
        {
            // The pattern takes each quoted field and turns doubled quotes back into one, undoing
            // WriteCsv's quoting while keeping commas inside quotes.
            return Regex.Matches(line, "\"((?:[^\"]|\"\")*)\"").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\"\"", "\"")).ToArray();
        }

        /// <summary>
        /// These libc imports load only where libc is available; the CSV test uses them to make a
        /// folder unreadable.
        /// </summary>
        [DllImport("libc")]
        static extern int chmod(string path, int mode);

        [DllImport("libc")]
        static extern int setfsuid(int uid);

        [Fact]
        public void WriteCsvListsEveryFile()
        {
            string dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "x,y"));
            File.WriteAllText(Path.Combine(dir, "x,y", "a,b.txt"), "abc");
            File.Copy(typeof(Form3).Assembly.Location, Path.Combine(dir, "FileList.exe"));
            //nobodyが読めないフォルダは飛ばす
            chmod(Directory.CreateDirectory(Path.Combine(dir, "z")).FullName, 0);
            string csv = Path.GetTempPath() + Path.GetRandomFileName();
            Form3.HashType = 1;
            // setfsuid switches only the filesystem uid, and the finally restores 0 even if
            // WriteCsv throws.
            setfsuid(65534);
            try
            {
                Form3.WriteCsv(dir, csv);
            }
            finally
            {
                setfsuid(0);
            }
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("FullName,DirectoryName,Name,Extension,Length,CreationTime,LastWriteTime,LastAccessTime,Attributes,Hash,Version", lines[0]);
            // The header plus two rows, a,b.txt and the copied FileList.exe; z is skipped and x,y
            // is a folder, not a row.
            Assert.Equal(3, lines.Length);
            string[][] rows = lines.Skip(1).Select(Fields).ToArray();
            Assert.All(rows, r => Assert.Equal(11, r.Length));
            string[] txt = rows.Single(r => r[2] == "a,b.txt");
            Assert.Equal("3", txt[4]);
            // With HashType 1 the hash is the MD5 of abc, and the text file has no version, so its
            // Version field is empty.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", txt[9]);
            Assert.Equal("", txt[10]);
            Assert.Equal("1.0.0.0", rows.Single(r => r[2] == "FileList.exe")[10]);

            Form3.HashType = 0;
            Form3.WriteCsv(dir, csv);
            // With HashType 0 SetHash is skipped, so every Hash field is empty.
            Assert.All(File.ReadAllLines(csv).Skip(1), l => Assert.Equal("", Fields(l)[9]));
        }
    }
}
