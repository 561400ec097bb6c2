/// <summary>
/// A prize of the lottery as the server describes it; itemId is 1-based in the order of the award
/// list.
/// </summary>
public class AwardAttribute {
	public string itemName;
	public int itemId;
	public int num;
	public string iconUrl;
	public string itemDesc;
	
	public AwardAttribute(string itemName, int itemId, int num, string iconUrl, string itemDesc) {
		this.itemName = itemName;
		this.itemId = itemId;
		this.num = num;
		this.iconUrl = iconUrl;
		this.itemDesc = itemDesc;
	}
}
