namespace Match3Museum
{
    public class ObjectiveStageData
    {
    }
}
