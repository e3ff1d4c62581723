/// <summary>
/// Russian strings; every UIText value is set so no text shows empty.
/// </summary>
public class RUS : Dictionary
{
    public RUS() : base() { }

    public override void Create()
    {
        d[UIText.PLAY] = "ИГРАТЬ";
        d[UIText.BACK] = "НАЗАД";
        d[UIText.BEST] = "РЕКОРД";
        d[UIText.BUY] = "КУПИТЬ";
        d[UIText.COINS] = "МОНЕТЫ";
        d[UIText.GIFTS] = "ПОДАРКИ";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Недостаточно денег для покупки!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Покупка прошла успешно!";
        d[UIText.LOADING] = "загрузка...";
        d[UIText.MORE_GAMES] = "ДРУГИЕ ИГРЫ";
        d[UIText.MUSIC] = "МУЗЫКА";
        d[UIText.NEXT] = "ДАЛЕЕ";
        d[UIText.SETTINGS] = "НАСТРОЙКИ";
        d[UIText.STEERING] = "УПРАВЛЕНИЕ";
        d[UIText.TOP_PLAYERS] = "ЛУЧШИЕ ИГРОКИ";
        d[UIText.WHATS_NEW] = "ЧТО НОВОГО";
        d[UIText.OWNED] = "КУПЛЕНО";
        d[UIText.TAP_TO_START] = "Нажмите, чтобы начать!";
        d[UIText.YOU_DIED] = "Вы разбились!";
        d[UIText.HIGHSCORE] = "МАКС. опасных обгонов";
        d[UIText.CLOSE_OVERTAKES] = "опасные обгоны";
        d[UIText.GAME_PAUSED] = "Пауза";
        d[UIText.GAME_OVER] = "Игра окончена";
        d[UIText.PLEASE_WAIT] = "пожалуйста, подождите";
        d[UIText.SERVICE_UNAVAILABLE] = "Сервис сейчас недоступен!";
        d[UIText.VIDEO] = "ВИДЕО";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Поздравляем! Вы получили";
        d[UIText.HAVING_FUN] = "Нравится игра?";
        d[UIText.RATE_THE_GAME] = "Поставьте нам хорошую оценку :)";
        d[UIText.CLOSE] = "Закрыть";
        d[UIText.RATE] = "Оценить";
        d[UIText.MONEY_EARNED] = "Заработано";
        d[UIText.TOTAL_CLOSE_CALLS] = "Всего опасных обгонов";
        d[UIText.SUBSCRIBE] = "Подписаться";
    }
}
