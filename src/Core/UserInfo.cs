/*
 * The player's general data, read from and written to the user info in the game context.
 */
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
	/// <summary>
	/// Properties read and write the UserInfoMessage inside Data in place; a set changes the stored
	/// game-context value but raises no OnGameContextUpdated.
	/// </summary>
	public class UserInfo : GameContextModel<IUserInfoMessage, UserInfo>
	{
		UserInfoMessage Message
		{
			// Throws when the context holds no user info yet, so callers check HasData first.
			get { return Data.UserInfo; }
		}

		public long Id
		{
			get { return Message.id; }
		}

		/// <summary>
		/// Id, Level and ReceivedFbInitialLoginBonus are read-only here; the rest can be set.
		/// </summary>
		public int Level
		{
			get { return Message.level; }
		}

		public int Cash
		{
			get { return Message.cash; }
			set { Message.cash = value; }
		}

		public int FavorAmount
		{
			get { return Message.favorAmount; }
			set { Message.favorAmount = value; }
		}

		public bool EffectsSoundEnabled
		{
			get { return Message.effectsSoundEnabled; }
			set { Message.effectsSoundEnabled = value; }
		}

		public bool MusicSoundEnabled
		{
			get { return Message.musicSoundEnabled; }
			set { Message.musicSoundEnabled = value; }
		}

		public bool AllLocalNotificationEnabled
		{
			get { return Message.allLocalNotificationEnabled; }
			set { Message.allLocalNotificationEnabled = value; }
		}

		public bool RotationEnabled
		{
			get { return Message.rotationEnabled; }
			set { Message.rotationEnabled = value; }
		}

		public bool ReceivedFbInitialLoginBonus
		{
			get { return Message.receivedFbInitialLoginBonus; }
		}
	}
}
