/*
 * Serializable pair of a promotion key string and the token that comes with it.
 */
using System;

namespace JSON
{
    [Serializable]
    public class NewPromotionKey
    {
        public string key;
        public Token token;
    }
}
