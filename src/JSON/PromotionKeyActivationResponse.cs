/*
 * Holds the raw response string of a promotion key activation and maps it to a
 * PromotionKeyActivationState for callers.
 */
using System;

namespace JSON
{
    [Serializable]
    public class PromotionKeyActivationResponse
    {
        public string response;

        public PromotionKeyActivationState GetResponse()
        {
            switch(response)
            {
                case "SUCCESS":
                    return PromotionKeyActivationState.SUCCESS;
                case "NOT_FOUND":
                    return PromotionKeyActivationState.NOT_FOUND;
                case "ALREADY_ACTIVATED":
                    return PromotionKeyActivationState.ALREADY_ACTIVATED;
                // Any other string, and null, falls back to NOT_FOUND, so GetResponse returns only
                // one of these three states.
                default:
                    return PromotionKeyActivationState.NOT_FOUND;
            }
        }
    }
}
