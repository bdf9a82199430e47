// Stand-in for the three classes that hide the program's own strings (StringDecoder,
// EncryptedStrings, rmoCFk73NInM98RqPB). It does not decode anything: each call returns
// the number it is given, as text.
namespace StringProtection
{
    public static class StringDecoder
    {
        public static string Decode(int id)
        {
            return id.ToString();
        }
    }
}

namespace ADCleanerLibrary.Utilities
{
    public static class EncryptedStrings
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}

namespace aQSS7fFi4R2sm6MPls
{
    public static class rmoCFk73NInM98RqPB
    {
        public static string HBd7lfG1g(int id)
        {
            return id.ToString();
        }
    }
}
