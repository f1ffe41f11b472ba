// Stand-in for the Umeng analytics SDK's GA class (outside code, not in the repository).
namespace Umeng
{
    // Game analytics calls, printed as Analytics prints its own.
    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore = 1,
        }

        public enum BonusSource
        {
            玩家赠送 = 1,
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Record("Pay", cash, source, coin);
        }

        public static void Buy(string item, int amount, double price)
        {
            Record("Buy", item, amount, price);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Record("Bonus", coin, source);
        }

        public static void StartLevel(string level)
        {
            Record("StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Record("FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Record("FailLevel", level);
        }
    }
}
