/*
 * Serializable record for one promoted game: its name, picture URL and version, and store
 * identifiers.
 */
using UnityEngine;
using System;

[Serializable]
public class HouseAdItem {
	public HouseAdItem() {
	}

	public string GameName { get; set; }
	public string PicUrl { get; set; }
	public int PicVersion { get; set; }
	public string GooglePackage { get; set; }
	public string iTunesId { get; set; }
}
