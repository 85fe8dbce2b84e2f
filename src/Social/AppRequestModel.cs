/*
 * One kind of app request (gifts or help, sent or accepted): its limit and how many have been
 * made, read from and written to the AppRequestInfoMessage it was initialised with.
 */
namespace Belsavel.Social {
  public class AppRequestModel {
    private AppRequestInfoMessage _message = new AppRequestInfoMessage();

    public void InitWithMessage(AppRequestInfoMessage message) {
      _message = message;
    }

    public int MaxLimit {
      get { return _message.limits.maxLimit; }
    }

    public int CurrentAmount {
      get { return _message.history.numOfRequests; }
      set { _message.history.numOfRequests = value; }
    }
  }
}
