/*
 * Maps item qualities to HTML colour strings for text and for highlight backgrounds. Only EPIC and
 * GOOD have entries, and the private constructor prevents instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public sealed class ItemQualityValues
{

    
    
	public static Dictionary<ItemQuality, string> TextColors = new Dictionary<ItemQuality, string>()
	{
		{ItemQuality.EPIC, "#BC00FFFF"},
		{ItemQuality.GOOD, "#00ABFFFF"},
	};


	/// <summary>
	/// The alpha 57 hex keeps highlights translucent; InventoryUIItem parses these with
	/// ColorUtility.
	/// </summary>
	public static Dictionary<ItemQuality, string> HighlightColors = new Dictionary<ItemQuality, string>()
	{
		{ItemQuality.EPIC, "#B82FD657"},
		{ItemQuality.GOOD, "#3DB9DA57"},
	};

    private ItemQualityValues()
    {
		
	}

}
