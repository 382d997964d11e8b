using Telvinia.Data.SpellCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // Spell check (007 SpellCheck over HunspellWrappers) with Debian's dictionaries (hunspell-en-us, hunspell-de-de).
    public class SpellCheckTests
    {
        private const string Dir = "/usr/share/hunspell/";

        [Fact]
        public void ChecksWordsAndSuggests()
        {
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                Assert.True(sc.Check("translation"));
                Assert.False(sc.Check("translatoin"));
                Assert.Contains("translation", sc.Suggest("translatoin"));
            }
        }

        [Fact]
        public void ChecksAndSuggestsNonAsciiWords()
        {
            using (var sc = new SpellCheck(Dir + "de_DE.dic", Dir + "de_DE.aff"))
            {
                Assert.True(sc.Check("Größenänderung"));
                Assert.False(sc.Check("Grössenänderung"));
                Assert.Contains("Größenänderung", sc.Suggest("Grösenänderung"));
            }
        }

        [Fact]
        public void OwnWordsAreAcceptedAndKeptForTheNextSession()
        {
            string file = System.IO.Path.GetTempFileName();
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                Assert.False(sc.Check("Telvinia"));
                sc.Add("Telvinia");
                Assert.True(sc.Check("Telvinia"));
                sc.SaveOwn(file);
            }
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                sc.LoadOwn(file);
                Assert.True(sc.Check("Telvinia"));
            }
        }
    }
}
