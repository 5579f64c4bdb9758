/*
 * Deals the platforms' positions in a new order at the start of each time trial round. While an
 * order is left that has not been dealt since the last Reset, it never deals one twice.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShufflePlatforms
{
    private static HashSet<string> dealtOrders = new HashSet<string>();
    private static System.Random random = new System.Random();

    public static Vector2[] Shuffle(Vector2[] positions)
    {
        Vector2[] order = (Vector2[])positions.Clone();
        bool orderLeft = dealtOrders.Count < DistinctOrders(positions);
        do
        {
            // Fisher-Yates shuffle.
            for (int i = order.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                Vector2 swap = order[i];
                order[i] = order[j];
                order[j] = swap;
            }
        }
        while (orderLeft && dealtOrders.Contains(Key(order)));

        dealtOrders.Add(Key(order));
        return order;
    }

    public static void Reset()
    {
        dealtOrders.Clear();
    }

    /// <summary>
    /// How many different orders the positions have: n! divided by the orders of equal positions.
    /// </summary>
    private static double DistinctOrders(Vector2[] positions)
    {
        double orders = 1;
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < positions.Length; i++)
        {
            string key = Key(new Vector2[] { positions[i] });
            seen[key] = seen.ContainsKey(key) ? seen[key] + 1 : 1;
            orders = orders * (i + 1) / seen[key];
        }
        return orders;
    }

    private static string Key(Vector2[] order)
    {
        string key = "";
        foreach (Vector2 p in order)
        {
            key += p.x + ":" + p.y + ";";
        }
        return key;
    }
}
