/*
 * A price of an in-app item: its currency and amount.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public class InappCost
    {
        public InappCost(string currency, float value)
        {
            Currency = currency;
            Value = value;
        }

        public string Currency { get; private set; }

        public float Value { get; private set; }
    }
}
