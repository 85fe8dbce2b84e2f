/*
 * Holds one user's miss counter for one drop and changes the wrapped message in place.
 */
namespace Belsavel.Loot
{
    public class UserLootTracking
    {
        private UserLootTrackingMessage _userLootTrackingMessage;

        public UserLootTracking(UserLootTrackingMessage message)
        {
            _userLootTrackingMessage = message;
        }

        #region UserLootTracking
        public int DropId { get { return _userLootTrackingMessage.dropId; } }
        public int NumRolled { get { return _userLootTrackingMessage.numRolled; } }

        /// <summary>
        /// Called for each tracked drop in a rolled pool: the rolled drop resets to 0 and every
        /// other one increments, e.g. 2 becomes 3.
        /// </summary>
        public void TrackLootRolled(int lootDropId)
        {
            if (DropId == lootDropId)
            {
                _userLootTrackingMessage.numRolled = 0;
            }
            else 
            {
                _userLootTrackingMessage.numRolled += 1;
            }
        }
        #endregion
    }
}
