/*
 * Card-game rule data: the engine configuration, game type configs and dealer templates keyed by
 * name, plus a static list of six rule names.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.App.Core.Data.V1
{
    [Manifest]
    [DontSave]
    public class CardGameData : IGlobalData
    {
        /// <summary>
        /// All rules Configuration that implementation need to know
        /// </summary>
        public CardEngineConfig cardEngine = new CardEngineConfig();
        public Dictionary<string, GameTypeConfig> gameTypes = new Dictionary<string, GameTypeConfig>();
        public Dictionary<string, List<CardDealerTemplate>> cardDealerTemplate = new Dictionary<string, List<CardDealerTemplate>>();

        /// <summary>
        /// Returns the shared static list itself rather than a copy, so changes made by one caller
        /// are seen by every later caller.
        /// </summary>
        public static List<string> GameRules() => gameRules;

        protected static List<string> gameRules = new List<string>
        {
            GameType.Classic,
            GameType.Omnibus,
            "Petite",
            "Prairie",
            "Diggin",
            "Breakers"
        };
    }
}
