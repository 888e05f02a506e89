using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// An item of a menu list. The list container holds the items in Buttons.
/// </summary>
public abstract class MenuListButton {
	[Serializable]
	public class ButtonInfo
	{
		/// <summary>
		/// Its height is the item's height in the list.
		/// </summary>
		public Rect backgroundRect;
		public Rect nameRect;
	}
	
	public List<MenuListButton> Buttons { get; set; }
	
	public string Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	
	public bool IsBought { get; set; }
	public bool IsSelected { get; set; }
	/// <summary>
	/// A checked item is drawn with CheckedInfo.
	/// </summary>
	public bool IsChecked { get; set; }
	
	public Texture2D ButtonBackground { get; set; }
	public GUISkin MenuSkin { get; set; }
	public Font ButtonNameFont { get; set; }
	
	public StoreMenuController.StoreButtonInfo Info { get; set; }
	public StoreMenuController.StoreButtonInfo CheckedInfo { get; set; }
	
	public void UncheckAll()
	{
		foreach (MenuListButton button in Buttons)
			button.IsChecked = false;
	}
	
	public void UnselectAll()
	{
		foreach (MenuListButton button in Buttons)
			button.IsSelected = false;
	}
	
	public void SetChecked(MenuListButton button)
	{
		button.IsChecked = true;
	}
	
	/// <summary>
	/// The items with these ids, in the ids' order.
	/// </summary>
	public List<MenuListButton> GetButtonsById(List<string> ids)
	{
		return ids.Select(id => Buttons.First(button => button.Id == id)).ToList();
	}
	
	/// <summary>
	/// Draws the item padding below its rects' positions; taps on it count only with handleTap.
	/// </summary>
	public abstract void DisplayButton(float padding, bool handleTap);
}
