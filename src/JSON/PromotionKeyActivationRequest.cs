/*
 * Serializable request body pairing a promotion key with a player uid; the constructor takes the
 * key first and the uid second.
 */
using System;

namespace JSON
{
    [Serializable]
    public class PromotionKeyActivationRequest
    {
        public string uid;
        public string key;

        public PromotionKeyActivationRequest(string key, string uid)
        {
            this.uid = uid;
            this.key = key;
        }
    }
}
