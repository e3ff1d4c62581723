/// <summary>
/// English strings; every UIText value is set so no text shows empty.
/// </summary>
public class ENG : Dictionary
{
    public ENG() : base() { }

    public override void Create()
    {
        d[UIText.PLAY] = "PLAY";
        d[UIText.BACK] = "BACK";
        d[UIText.BEST] = "BEST";
        d[UIText.BUY] = "BUY";
        d[UIText.COINS] = "COINS";
        d[UIText.GIFTS] = "GIFTS";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Not enough money to buy this!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Purchase successful!";
        d[UIText.LOADING] = "loading...";
        d[UIText.MORE_GAMES] = "MORE GAMES";
        d[UIText.MUSIC] = "MUSIC";
        d[UIText.NEXT] = "NEXT";
        d[UIText.SETTINGS] = "SETTINGS";
        d[UIText.STEERING] = "STEERING";
        d[UIText.TOP_PLAYERS] = "TOP PLAYERS";
        d[UIText.WHATS_NEW] = "WHAT'S NEW";
        d[UIText.OWNED] = "OWNED";
        d[UIText.TAP_TO_START] = "Tap to start!";
        d[UIText.YOU_DIED] = "You died!";
        d[UIText.HIGHSCORE] = "MAX close overtakes";
        d[UIText.CLOSE_OVERTAKES] = "close overtakes";
        d[UIText.GAME_PAUSED] = "Paused";
        d[UIText.GAME_OVER] = "Game over";
        d[UIText.PLEASE_WAIT] = "please wait";
        d[UIText.SERVICE_UNAVAILABLE] = "The service is not available right now!";
        d[UIText.VIDEO] = "VIDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Congrats! You claimed";
        d[UIText.HAVING_FUN] = "Having fun?";
        d[UIText.RATE_THE_GAME] = "Leave us a good rating :)";
        d[UIText.CLOSE] = "Close";
        d[UIText.RATE] = "Rate";
        d[UIText.MONEY_EARNED] = "Earned";
        d[UIText.TOTAL_CLOSE_CALLS] = "Total close calls";
        d[UIText.SUBSCRIBE] = "Subscribe";
    }
}
