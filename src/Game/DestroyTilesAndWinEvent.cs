/*
 * Broadcast once per counted tile type when a level is won: the level, the tile type and how many
 * of it the player cleared, for quests to count.
 */
using Belsavel.Events;

namespace Belsavel.Game
{
    public class DestroyTilesAndWinEvent : GameEvent
    {
        public string levelId;
        public int tileType;
        public int count;

        public DestroyTilesAndWinEvent(string levelId, int tileType, int count)
        {
            this.levelId = levelId;
            this.tileType = tileType;
            this.count = count;
        }
    }
}
