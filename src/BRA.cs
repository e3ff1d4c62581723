/*
 * Supplies the Portuguese strings for the on-screen text: when UILocalizator builds it for the
 * code "BRA", the base constructor runs Create, which stores one string per UIText key in the
 * shared hashtable that GetString and every TextTranslator read from.
 */
using System.Collections.Generic;
using UnityEngine;

public class BRA : Dictionary
{
    public BRA() : base() { }

    /// <summary>
    /// Runs once from the base Dictionary constructor, before this class's own empty constructor
    /// body; all 34 UIText values get an entry, so GetString never returns null for this language.
    /// </summary>
    public override void Create()  
    {
        // Each assignment overwrites the hashtable slot for its key, so the keys can be listed in
        // any order and a repeated key keeps its last value.
        d[UIText.PLAY] = "COMEÇAR"; 
        d[UIText.BACK] = "VOLTAR"; 
        d[UIText.BEST] = "GRAVAR"; 
        d[UIText.BUY] = "COMPRAR"; 
        d[UIText.COINS] = "MOEDAS"; 
        d[UIText.GIFTS] = "PRESENTES"; 
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Dinheiro insuficiente para comprar isto!"; 
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Compra bem-sucedida!"; 
        d[UIText.LOADING] = "carregando..."; 
        d[UIText.MORE_GAMES] = "MAIS JOGOS"; 
        d[UIText.MUSIC] = "MÚSICA"; 
        d[UIText.NEXT] = "PRÓXIMO"; 
        d[UIText.SETTINGS] = "CONFIGURAÇŐES"; 
        d[UIText.STEERING] = "DIREÇĂO"; 
        d[UIText.TOP_PLAYERS] = "MELHORES JOGADORES"; 
        d[UIText.WHATS_NEW] = "NOVIDADE"; 
        d[UIText.OWNED] = "COMPRADO"; 
        d[UIText.TAP_TO_START] = "Clique para comecar!"; 
        d[UIText.YOU_DIED] = "Vocę morreu!"; 
        d[UIText.HIGHSCORE] = "MAXIMO de ultrapassagens"; 
        d[UIText.CLOSE_OVERTAKES] = "ultrapassagens próximas"; 
        d[UIText.GAME_PAUSED] = "Pausa";
        d[UIText.GAME_OVER] = "Fim do jogo"; 
        d[UIText.PLEASE_WAIT] = "por favor aguarde"; 
        d[UIText.SERVICE_UNAVAILABLE] = "O Serviço năo está disponível no momento!";
        d[UIText.VIDEO] = "VÍDEO"; 
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Parabéns! voce ganhou";
        d[UIText.HAVING_FUN] = "Está gostando?"; 
        d[UIText.RATE_THE_GAME] = "Deixe uma boa avaliaçăo para a gente :)"; 
        d[UIText.CLOSE] = "Fechar"; 
        d[UIText.RATE] = "Avaliar"; 
        d[UIText.MONEY_EARNED] = "Ganhos"; 
        d[UIText.TOTAL_CLOSE_CALLS] = "Total de ultrapassagens";
        d[UIText.SUBSCRIBE] = "Inscrever-se";
    }
}
