using System.IO;
using Xunit;

namespace FileList
{
    public class OutputTests
    {
        //テスト用の一時フォルダ
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Theory]
        [InlineData(1, "900150983cd24fb0d6963f7d28e17f72")]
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
            Assert.Equal("Error:ファイルにアクセス出来ません", o.hash);
        }

        [Fact]
        public void SetValueFillsFieldsOrDisables()
        {
            Output o = new Output { Src = Path.Combine(NewDir(), "a.txt") };
            File.WriteAllText(o.Src, "abc");
            o.SetValue();
            Assert.True(o.enable);
            Assert.Equal("a.txt", o.Name);
            Assert.Equal(".txt", o.Extension);
            Assert.Equal(3, o.Length);
            o.Src += ".none";
            o.SetValue();
            Assert.False(o.enable);
        }

        [Fact]
        public void SetVerReadsFileVersion()
        {
            Output o = new Output { Src = typeof(Form3).Assembly.Location };
            o.SetVer();
            Assert.Equal("1.0.0.0", o.ver);
        }
    }
}
