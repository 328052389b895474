// Stands in for the Umeng analytics SDK (namespace Umeng, class GA with nested enums): prints each call, nothing else.
using System;
using System.Globalization;

namespace Umeng
{
	public class GA
	{
		public enum PaySource
		{
			AppStore
		}

		public enum BonusSource
		{
			Source5
		}

		public static void Pay(double cash, PaySource source, double coin)
		{
			Print("Pay " + Num(cash) + " " + source + " " + Num(coin));
		}

		public static void FailLevel(string level)
		{
			Print("FailLevel " + level);
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Print("Bonus " + Num(coin) + " " + source);
		}

		private static string Num(double d)
		{
			return d.ToString(CultureInfo.InvariantCulture);
		}

		private static void Print(string line)
		{
			Console.WriteLine("[Umeng.GA] " + line);
		}
	}
}
