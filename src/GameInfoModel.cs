/// <summary>
/// One IQ-test level as read from the XML list: its ID, question text, earned stars, time limit
/// in seconds, test category and the scene that plays it.
/// </summary>
public class GameInfoModel
{
    public int Id             { set; get; }
    public string Question    { set; get; }
    public int Star           { set; get; }
    public float Time         { set; get; }
    public string TestType    { set; get; }
    public string SceneName   { set; get; }
}
