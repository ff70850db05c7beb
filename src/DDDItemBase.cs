using System;

/// <summary>
/// Store items by id; price is the text a shop label shows.
/// </summary>
[Serializable]
public class DDDItemBase
{
	public string id;
	public string price;

	public DDDItemBase(string id)
	{
		this.id = id;
	}
}

[Serializable]
public class DDDItemConsumable : DDDItemBase
{
	public DDDItemConsumable(string id) : base(id) { }
}

[Serializable]
public class DDDItemNonconsumable : DDDItemBase
{
	public bool bought;

	public DDDItemNonconsumable(string id) : base(id) { }
}

[Serializable]
public class DDDItemSubscription : DDDItemBase
{
	public bool bought;

	public DDDItemSubscription(string id) : base(id) { }
}
