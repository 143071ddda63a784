// Replacement of the capture plug-in: the renderer isn't rebuilt, so it saves a blank image of the
// asked size into the pictures folder and raises the plug-in's events.
using System;
using System.IO;
using UnityEngine;

public class CaptureAndSaveEventListener {
	public static Action<string> onError;
	public static Action<string> onSuccess;
}

public class CaptureAndSave : MonoBehaviour {
	public void CaptureAndSaveToAlbum(int x, int y, int width, int height) {
		if (width <= 0 || height <= 0) {
			if (CaptureAndSaveEventListener.onError != null) CaptureAndSaveEventListener.onError("Invalid size " + width + " x " + height);
			return;
		}
		string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.DoNotVerify);
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".bmp");
		// A 24-bit BMP: its headers, then black rows padded to four bytes.
		int row = (width * 3 + 3) / 4 * 4;
		using (var w = new BinaryWriter(File.Create(path))) {
			w.Write((short)0x4D42);
			foreach (int v in new[] { 54 + row * height, 0, 54, 40, width, height, 0x180001, 0, row * height, 2835, 2835, 0, 0 }) w.Write(v);
			w.Write(new byte[row * height]);
		}
		if (CaptureAndSaveEventListener.onSuccess != null) CaptureAndSaveEventListener.onSuccess(path);
	}
}
