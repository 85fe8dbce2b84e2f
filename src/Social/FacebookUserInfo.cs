/*
 * Keeps four request counters, for gifts sent and accepted and for ask-for-help sent and accepted,
 * each in its own AppRequestModel. Awake subscribes to game context updates, and OnDestroy
 * unsubscribes before running the base teardown. When an update carries this model's key with a
 * FacebookUserInfoMessage, all four models are refilled from it. Between updates the On methods
 * change the current counts locally, and the properties read limits, counts and remaining
 * allowances from the models.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Social {

  /// <summary>
  ///  Controls the appRequest limit model
  /// </summary>
  public class FacebookUserInfo : GameContextModel<FacebookUserInfoMessage, FacebookUserInfo> {

    // local models representing the server state.
    private AppRequestModel _giftSendModel = new AppRequestModel();
    private AppRequestModel _giftAcceptModel = new AppRequestModel();
    private AppRequestModel _askforHelpAcceptModel = new AppRequestModel();
    private AppRequestModel _askforHelpSendModel = new AppRequestModel();

    /// <summary>
    ///  MonoBehaviour Awake
    /// </summary>
    private void Awake() {
      GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
    }

    /// <summary>
    ///  MonoBehaviour OnDestroy
    /// </summary>
    protected override void OnDestroy() {
      GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
      base.OnDestroy();
    }
    
    /// <summary>
    ///  GameContextController Delegate
    /// </summary>
    /// <param name="updatedKeys">
    ///  Updated keys.
    /// </param>
    private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
      // propertyName comes from the base model; with no key there is nothing to look up, so the
      // update is ignored.
      if(string.IsNullOrEmpty(propertyName)) {
        return;
      }
      if (updatedKeys.ContainsKey(propertyName) == false) {
        return;
      }

      // The as-cast turns a value of another type into null, so a wrong entry under this key is
      // skipped rather than throwing.
      FacebookUserInfoMessage message = updatedKeys[propertyName] as FacebookUserInfoMessage;
      if (message == null) {
        return;
      }
      // All four models are refilled from the same message in one step, one sub-message each.
      _giftSendModel.InitWithMessage(message.giftSendInfo);
      _giftAcceptModel.InitWithMessage(message.giftAcceptInfo);
      _askforHelpAcceptModel.InitWithMessage(message.askForHelpAcceptInfo);
      _askforHelpSendModel.InitWithMessage(message.askForHelpSendInfo);
    }    
    
    
    public int GiftAcceptLimit {
      get {
        return _giftAcceptModel.MaxLimit;
      }
    }

    public int NumGiftsAccepted {
      get {
        return _giftAcceptModel.CurrentAmount;
      }
    }

    public int NumGiftAcceptRequestsAllowed {
      get {
        // Clamped at zero: with a limit of 5 and 2 accepted this gives 3, and with 7 accepted it
        // gives 0 instead of -2.
        return Mathf.Max(0, GiftAcceptLimit - NumGiftsAccepted);
      }
    }
    public int GiftSendLimit {
      get {
        return _giftSendModel.MaxLimit;
      }
    }

    public int NumGiftsSent {
      get {
        return _giftSendModel.CurrentAmount;
      }
    }

    public int NumGiftSendRequestsAllowed {
      get {
        return Mathf.Max(0, GiftSendLimit - NumGiftsSent);
      }
    }

    /// <summary>
    /// Max number of ask-for-help accepts
    /// </summary>
    public int AskForHelpAcceptLimit {
      get {
        return _askforHelpAcceptModel.MaxLimit;
      }
    }

    /// <summary>
    /// Number of ask-for-help that has been accepted
    /// </summary>
    public int AskForHelpAcceptAmount {
      get {
        return _askforHelpAcceptModel.CurrentAmount;
      }
    }

    /// <summary>
    /// Number of ask-for-help accepts can still be made
    /// </summary>
    public int NumAskForHelpAcceptRequestsAllowed {
      get {
        return Mathf.Max(0, AskForHelpAcceptLimit - AskForHelpAcceptAmount);
      }
    }

    /// <summary>
    /// Max number of ask-for-help send
    /// </summary>
    public int AskForHelpSendLimit {
      get {
        return _askforHelpSendModel.MaxLimit;
      }
    }

    public int AskForHelpSendAmount {
      get {
        return _askforHelpSendModel.CurrentAmount;
      }
    }

    public int NumAskForHelpSendRequestsAllowed {
      get {
        return Mathf.Max(0, AskForHelpSendLimit - AskForHelpSendAmount);
      }
    }

    /// <summary>
    /// Timestamp of when the FBHUD was last dismisses.
    /// </summary>
    public long FBHUDDismissTime {
      get {
        // Before any data has arrived the dismiss time reads as 0.
        if(this.Data == null) {
          return 0;
        }
        return this.Data.hudButtonDismissTime;
      }
    }
    

    public void OnGiftsAccepted(int numRequests) {
      _giftAcceptModel.CurrentAmount += numRequests;
      DebugCurrentState();
    }

    public void OnGiftsSent(int numRequests) {
      // Adds to the running count, so sending 2 after 3 leaves NumGiftsSent at 5 and, with a limit
      // of 10, 5 sends allowed.
      _giftSendModel.CurrentAmount += numRequests;
      DebugCurrentState();
    }

    public void OnAskForHelpAccepted(int numRequests) {
      _askforHelpAcceptModel.CurrentAmount += numRequests;
      DebugCurrentState();
    }

    public void OnAskForHelpSent(int numRequests) {
      _askforHelpSendModel.CurrentAmount += numRequests;
      DebugCurrentState();
    }

    /// <summary>
    /// Has an empty body; each On method calls it after changing a count.
    /// </summary>
    protected void DebugCurrentState() {
    }
  }
}
