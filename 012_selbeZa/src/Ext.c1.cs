// Position of a value in an integer list.
namespace selbeZa
{
    public static class ExtList
    {
        // Positions are 1-based; 0 means not found (or no list), as ExtStrings.indexOf.
        public static int indexOf(int value, int[] list)
        {
            if (list != null)
                for (int i = 1; i <= list.Length; i++)
                    if (list[i - 1] == value)
                        return i;
            return 0;
        }
    }
}
