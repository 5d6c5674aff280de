/*
 * Turns counts and percentages into the text shown in the HUD: 12 gives "12", and as a
 * percentage "12%".
 */
namespace Gameplay
{
    public static class IntToFixedString
    {
        public static string ToFixedString(this int value)
        {
            return value.ToString();
        }

        public static string ToFixedStringPercentage(int value)
        {
            return value + "%";
        }
    }
}
