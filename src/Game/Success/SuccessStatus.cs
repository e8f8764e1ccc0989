/*
 * Maps game outcomes to the game-over sound event and to localisation keys. Giving up shares the
 * lost sound with losing, and any unmapped status makes the sound mapping throw.
 */
using RALVALOR.Core.Localization;
using System;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Game {

    public static class SuccessStatusExtensions {

        public static FabricEventName? ToFabricEventName(this SuccessStatus status) =>
            status switch {
                SuccessStatus.Won => FabricEventName.UI_Notifications_GameOver_Won,
                SuccessStatus.GaveUp => FabricEventName.UI_Notifications_GameOver_Lost,
                SuccessStatus.Lost => FabricEventName.UI_Notifications_GameOver_Lost,
                _ => throw new ArgumentOutOfRangeException(nameof(status), status, "is not mapped"),
            };

        /// <summary>
        /// Keys follow game.SuccessStatus.&lt;status&gt;.title in the Game table, for example
        /// game.SuccessStatus.Won.title.
        /// </summary>
        public static LocaKey ToTitleLocaKey(this SuccessStatus status) =>
            new LocaKey(TableReferenceId.Game, $"game.{nameof(SuccessStatus)}.{status}.title");

        public static LocaKey ToDescriptionLocaKey(this SuccessStatus status) =>
            new LocaKey(TableReferenceId.Game, $"game.{nameof(SuccessStatus)}.{status}.description");
    }

}
