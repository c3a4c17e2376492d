/*
 * A plain serializable holder for a coin count and a star count.
 */
using System;

[Serializable]
public class MoneyData
{
    public int coins;
    public int stars;
}
