/*
 * The mandatory notice dialog: Configure shows the notice's title and body and keeps the
 * controller that holds the notice.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.DisplayNotice.UI
{
	public class MandatoryNoticeViewController
	{
		public INoticeMessage NoticeMessage { get; private set; }

		public void SetNoticeMessage(INoticeMessage notice)
		{
			NoticeMessage = notice;
		}
	}

	public class MandatoryNoticeViewConfig
	{
		public MandatoryNoticeViewController controller;
		public MandatoryNoticeMessage message;
	}

	public class MandatoryNoticeView : MonoBehaviour, IConfigurable<MandatoryNoticeViewConfig>
	{
		public Text titleText;
		public Text bodyText;

		MandatoryNoticeViewController _controller;

		public void Configure(MandatoryNoticeViewConfig config)
		{
			_controller = config.controller;
			titleText.text = config.message.title;
			bodyText.text = config.message.body;
		}
	}
}
