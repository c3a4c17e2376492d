namespace Match3
{
    public class SlotDamageData
    {
    }
}
