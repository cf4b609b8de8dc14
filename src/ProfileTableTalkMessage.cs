/// <summary>
/// Miss counter that multiplies a message's weight: Miss adds one and Choose resets it to 1.
/// </summary>
public class ProfileTableTalkMessage
{
    public string id;
    public int miss = 1;

    public void Miss()
    {
        miss++;
    }

    public void Choose()
    {
        miss = 1;
    }
}
