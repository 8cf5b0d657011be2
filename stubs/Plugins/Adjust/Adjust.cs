// Stand-in for the Adjust attribution SDK: takes the game's events and sends or records nothing.
public class AdjustEvent
{
	public readonly string eventToken;
	public double? revenue;
	public string currency;

	public AdjustEvent(string eventToken)
	{
		this.eventToken = eventToken;
	}

	public void setRevenue(double amount, string currency)
	{
		revenue = amount;
		this.currency = currency;
	}
}

public static class Adjust
{
	public static void trackEvent(AdjustEvent adjustEvent)
	{
	}
}
