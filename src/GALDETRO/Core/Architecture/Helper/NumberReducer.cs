/*
 * Shortens numbers for display: thousands become K and millions M with at most one decimal
 * (1500 -> 1.5K, 2000000 -> 2M); smaller numbers are shown whole.
 */
namespace GALDETRO.Core.Architecture.Helper
{
    public static class NumberReducer
    {
        public static string ToMegaFormat(float value)
        {
            if (value >= 1000000f)
            {
                return (value / 1000000f).ToString("0.#") + "M";
            }
            if (value >= 1000f)
            {
                return (value / 1000f).ToString("0.#") + "K";
            }
            return value.ToString("0");
        }
    }
}
