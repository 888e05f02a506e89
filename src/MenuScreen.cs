using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A menu screen with a list area, whose content the OnScrollViewGUI handlers draw, and a dialog.
/// </summary>
public class MenuScreen : MonoBehaviour {
	[Serializable]
	public class ButtonsSeriesInfo
	{
		/// <summary>
		/// Its height is the space between two buttons.
		/// </summary>
		public Rect buttonsPadding;
		public float labelTopPadding;
		public float labelBottomPadding;
		public Rect labelRect;
	}
	
	public class DialogInfo
	{
		public enum DialogButtonsType
		{
			Ok
		}
		
		public string title;
		public string text;
		public DialogButtonsType buttonsType;
		public Action okHandler;
	}
	
	public Rect listRect;
	public Rect dialogRect;
	
	/// <summary>
	/// Raised inside the list area with handleTap, which is false while a dialog is shown.
	/// </summary>
	public event Action<bool> OnScrollViewGUI;
	
	private DialogInfo dialog;
	
	void OnGUI()
	{
		// The dialog is drawn first, so that its OK button takes the click before the list.
		if (dialog != null)
		{
			Rect rect = Tools.ScaleRect(dialogRect);
			GUI.BeginGroup(rect);
			GUI.Label(new Rect(0, 0, rect.width, rect.height / 4), dialog.title);
			GUI.Label(new Rect(0, rect.height / 4, rect.width, rect.height / 2), dialog.text);
			if (AudioController.ButtonSound(new Rect(0, rect.height * 3 / 4, rect.width, rect.height / 4), "OK"))
			{
				Action handler = dialog.okHandler;
				dialog = null;
				if (handler != null)
					handler();
			}
			GUI.EndGroup();
		}
		
		GUI.BeginGroup(Tools.ScaleRect(listRect));
		if (OnScrollViewGUI != null)
			OnScrollViewGUI(dialog == null);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Draws the caption and each button below the last, and returns the series' unscaled height.
	/// </summary>
	public float DisplayButtonsSeries(string caption, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
	{
		float height = info.labelTopPadding;
		GUI.Label(Tools.ScaledRect(info.labelRect.x, info.labelRect.y + height, info.labelRect.width, info.labelRect.height, false, false), caption);
		height += info.labelRect.height + info.labelBottomPadding;
		
		foreach (MenuListButton button in buttons)
		{
			button.DisplayButton(height, handleTap);
			height += (button.IsChecked ? button.CheckedInfo : button.Info).backgroundRect.height + info.buttonsPadding.height;
		}
		return height;
	}
	
	/// <summary>
	/// Shows the dialog until its OK is pressed, then calls okHandler. Only the Ok type exists, so
	/// the other two handlers are never called.
	/// </summary>
	public void ShowDialog(string title, string text, DialogInfo.DialogButtonsType buttonsType, Action okHandler, Action cancelHandler, Action closeHandler)
	{
		dialog = new DialogInfo { title = title, text = text, buttonsType = buttonsType, okHandler = okHandler };
	}
}
