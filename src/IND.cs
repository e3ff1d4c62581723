/// <summary>
/// Indonesian strings; every UIText value is set so no text shows empty.
/// </summary>
public class IND : Dictionary
{
    public IND() : base() { }

    public override void Create()
    {
        d[UIText.PLAY] = "MAIN";
        d[UIText.BACK] = "KEMBALI";
        d[UIText.BEST] = "REKOR";
        d[UIText.BUY] = "BELI";
        d[UIText.COINS] = "KOIN";
        d[UIText.GIFTS] = "HADIAH";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Uang tidak cukup untuk membeli ini!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Pembelian berhasil!";
        d[UIText.LOADING] = "memuat...";
        d[UIText.MORE_GAMES] = "GAME LAIN";
        d[UIText.MUSIC] = "MUSIK";
        d[UIText.NEXT] = "LANJUT";
        d[UIText.SETTINGS] = "PENGATURAN";
        d[UIText.STEERING] = "KEMUDI";
        d[UIText.TOP_PLAYERS] = "PEMAIN TERBAIK";
        d[UIText.WHATS_NEW] = "YANG BARU";
        d[UIText.OWNED] = "DIMILIKI";
        d[UIText.TAP_TO_START] = "Ketuk untuk mulai!";
        d[UIText.YOU_DIED] = "Kamu tewas!";
        d[UIText.HIGHSCORE] = "MAKS nyalip tipis";
        d[UIText.CLOSE_OVERTAKES] = "nyalip tipis";
        d[UIText.GAME_PAUSED] = "Jeda";
        d[UIText.GAME_OVER] = "Permainan selesai";
        d[UIText.PLEASE_WAIT] = "mohon tunggu";
        d[UIText.SERVICE_UNAVAILABLE] = "Layanan sedang tidak tersedia!";
        d[UIText.VIDEO] = "VIDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Selamat! Kamu mendapat";
        d[UIText.HAVING_FUN] = "Senang bermain?";
        d[UIText.RATE_THE_GAME] = "Beri kami nilai yang bagus :)";
        d[UIText.CLOSE] = "Tutup";
        d[UIText.RATE] = "Nilai";
        d[UIText.MONEY_EARNED] = "Didapat";
        d[UIText.TOTAL_CLOSE_CALLS] = "Total nyalip tipis";
        d[UIText.SUBSCRIBE] = "Berlangganan";
    }
}
