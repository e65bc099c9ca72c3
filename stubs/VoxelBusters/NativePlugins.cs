// Device share-sheet stand-in for VoxelBusters.NativePlugins: ShowView prints
// `share: TEXT [image WxH]` instead of opening the device's share sheet.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eShareResult { CLOSED }

	public delegate void SharingCompletion(eShareResult result);

	public class ShareSheet
	{
		public string Text { get; set; }
		// The plugin keeps the attached image's PNG bytes; here the (blank) texture itself.
		public Texture2D ImageData { get; private set; }

		public void AttachImage(Texture2D texture)
		{
			ImageData = texture;
		}
	}

	public static class NPBinding
	{
		public static NativeUI UI { get; } = new NativeUI();
		public static Sharing Sharing { get; } = new Sharing();
	}

	public class NativeUI
	{
		// Places an iPad popover; nothing to do on Android.
		public void SetPopoverPointAtLastTouchPosition()
		{
		}
	}

	public class Sharing
	{
		public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
		{
			Texture2D image = sheet.ImageData;
			Console.Out.WriteLine("share: " + sheet.Text + (image != null ? " [image " + image.width + "x" + image.height + "]" : ""));
			if (onCompletion != null)
				onCompletion(eShareResult.CLOSED);
		}
	}
}
