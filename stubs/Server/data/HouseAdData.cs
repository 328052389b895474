// House-ad data for the local server (stands in for the house-ad listing the game downloads): the listing as the
// game reads it (an array of objects with GameName, PicUrl, PicVersion, GooglePackage, iTunesId, in that order).
// Each PicUrl is answered with a blank 400x200 PNG (BlankPng.cs).
namespace StubServer
{
	internal static class HouseAdData
	{
		internal const string Listing =
			"[\n" +
			" {\"GameName\":\"HouseGameA\",\"PicUrl\":\"house_a.png\",\"PicVersion\":1,\"GooglePackage\":\"com.example.housea\",\"iTunesId\":\"100000001\"},\n" +
			" {\"GameName\":\"HouseGameB\",\"PicUrl\":\"house_b.png\",\"PicVersion\":1,\"GooglePackage\":\"com.example.houseb\",\"iTunesId\":\"100000002\"}\n" +
			"]";
	}
}
