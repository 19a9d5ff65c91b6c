// Stand-in for Unibill's PurchasableItem: a store product's id and display name.
public class PurchasableItem
{
	public string Id;
	public string name;
}
