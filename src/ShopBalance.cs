/*
 * Indexes shop item balance entries by name. The first entry with a given name is kept, later
 * duplicates are ignored, and a lookup of an unknown name returns null. ShopItemBalance is the
 * serializable record, and its ToString gives rich-text colored output.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopBalance
{
	public Dictionary<string, ShopItemBalance> items;
	
	public ShopBalance(ShopItemBalance[] itemsList)
	{
		items = new Dictionary<string, ShopItemBalance>();

		for(int i=0; i<itemsList.Length; i++)
		{
			AddItem(itemsList[i]);
		}
	}
    
    public void AddItem (ShopItemBalance item)
	{
        if(!items.ContainsKey(item.name))
		{
		  items.Add(item.name, item);
        }
    }
	
	public ShopItemBalance GetItem(string name)
	{
		if(items.ContainsKey(name))
		{
		  return items[name];
		}
		return null;
	}
}

[System.Serializable]
public class ShopItemBalance 
{	
	public string name;
    public int price;
    public float value;

    public override string ToString()
	{
        return string.Format("<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>", name, price, value);
    }
}
