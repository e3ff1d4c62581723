/// <summary>
/// German strings; every UIText value is set so no text shows empty.
/// </summary>
public class GER : Dictionary
{
    public GER() : base() { }

    public override void Create()
    {
        d[UIText.PLAY] = "SPIELEN";
        d[UIText.BACK] = "ZURÜCK";
        d[UIText.BEST] = "REKORD";
        d[UIText.BUY] = "KAUFEN";
        d[UIText.COINS] = "MÜNZEN";
        d[UIText.GIFTS] = "GESCHENKE";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Nicht genug Geld für diesen Kauf!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Kauf erfolgreich!";
        d[UIText.LOADING] = "lädt...";
        d[UIText.MORE_GAMES] = "MEHR SPIELE";
        d[UIText.MUSIC] = "MUSIK";
        d[UIText.NEXT] = "WEITER";
        d[UIText.SETTINGS] = "EINSTELLUNGEN";
        d[UIText.STEERING] = "LENKUNG";
        d[UIText.TOP_PLAYERS] = "BESTE SPIELER";
        d[UIText.WHATS_NEW] = "NEUIGKEITEN";
        d[UIText.OWNED] = "GEKAUFT";
        d[UIText.TAP_TO_START] = "Tippen zum Starten!";
        d[UIText.YOU_DIED] = "Du bist gestorben!";
        d[UIText.HIGHSCORE] = "MAX knappe Überholungen";
        d[UIText.CLOSE_OVERTAKES] = "knappe Überholungen";
        d[UIText.GAME_PAUSED] = "Pause";
        d[UIText.GAME_OVER] = "Spiel vorbei";
        d[UIText.PLEASE_WAIT] = "bitte warten";
        d[UIText.SERVICE_UNAVAILABLE] = "Der Dienst ist gerade nicht verfügbar!";
        d[UIText.VIDEO] = "VIDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Glückwunsch! Du erhältst";
        d[UIText.HAVING_FUN] = "Hast du Spaß?";
        d[UIText.RATE_THE_GAME] = "Gib uns eine gute Bewertung :)";
        d[UIText.CLOSE] = "Schließen";
        d[UIText.RATE] = "Bewerten";
        d[UIText.MONEY_EARNED] = "Verdient";
        d[UIText.TOTAL_CLOSE_CALLS] = "Knappe Überholungen gesamt";
        d[UIText.SUBSCRIBE] = "Abonnieren";
    }
}
