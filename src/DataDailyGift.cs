/*
 * One serializable daily-login gift entry: its day, gift type, quantity and highlight flag.
 */
using System;

[Serializable]
public class DataDailyGift
{
    public int idDay;
    public int quantity;
    public TypeGift typeGift;
    public bool hightlight;
}
