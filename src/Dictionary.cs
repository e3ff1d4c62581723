/*
 * Base for the per-language string tables: the constructor makes an empty hashtable and
 * immediately calls the subclass's Create to fill it, after which GetString looks up a UIText key
 * and casts the stored object back to a string.
 */
using System.Collections;

public abstract class Dictionary
{
    public enum UIText
    {
        PLAY, 
        TOP_PLAYERS,
        MORE_GAMES, 
        WHATS_NEW, 
        SETTINGS, 
        GIFTS, 
        MUSIC, 
        STEERING, 
        BEST, 
        COINS, 
        BACK, 
        NEXT, 
        BUY,
        ITEM_PURCHASE_SUCCESS,
        ITEM_PURCHASE_NO_MONEY,
        LOADING,
        OWNED, 
        TAP_TO_START,
        YOU_DIED,
        HIGHSCORE,
        CLOSE_OVERTAKES,
        GAME_PAUSED,
        GAME_OVER, 
        PLEASE_WAIT,
        SERVICE_UNAVAILABLE,
        VIDEO, 
        CONGRATS_YOU_CLAIMED_A_REWARD,
        HAVING_FUN,
        RATE_THE_GAME,
        CLOSE, 
        RATE,
        MONEY_EARNED,
        TOTAL_CLOSE_CALLS,
        SUBSCRIBE
    };
        
    public Hashtable d;

    public Dictionary()
    {
        d = new Hashtable();
        // Create runs before any subclass constructor body, so subclasses can fill d only from
        // state that already exists at this point.
        Create();
    }

    abstract public void Create();

    public string GetString(UIText uiText)
    {
        // A key with no entry gives null from the hashtable, and the cast passes that null
        // through.
        return (string) d[uiText];
    }
}
