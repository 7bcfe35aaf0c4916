// Stand-in for Il2CppDummyDll: the Token attribute the game's files carry on types and members; it only holds the token.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class TokenAttribute : Attribute
    {
        public string Token { get; set; }
    }
}
