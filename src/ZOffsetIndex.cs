/*
 * Hands out z offsets in tenths within a range, giving a slot nobody has used first and otherwise
 * the least used slot, and counts each pick per slot.
 */
using System.Collections.Generic;

class ZOffsetIndex
{
    readonly Dictionary<int, int> offsetToCount = new Dictionary<int, int>();

    public float GetBestOffset(float from, float to)
    {
        int leastUsedOffset = 0;
        int leastCount = 999;
        // For from 0.2 and to 0.5, slots 2 to 5 are checked and an unused one returns, say, 0.3.
        for (int offset = (int)(from * 10); offset <= to * 10; offset++)
        {
            if (offsetToCount.ContainsKey(offset) == false || offsetToCount[offset] == 0)
            {
                offsetToCount[offset] = 1;
                return offset / 10f;
            }
            if (offsetToCount[offset] < leastCount)
            {
                leastUsedOffset = offset;
                leastCount = offsetToCount[offset];
            }
        }
        // If the range holds no slot, slot 0 is returned.
        offsetToCount[leastUsedOffset] = leastCount + 1;
        return leastUsedOffset / 10f;
    }
}
