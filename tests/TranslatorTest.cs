/*
 * Exercises Translator with a stub observer whose reply is set per instance and which throws
 * "down" when it has none.
 */
using System;
using System.Threading.Tasks;
using Translation;
using Xunit;

public class TranslatorTest
{
	class Observer : Translator.IObserver
	{
		public string Reply;

		public string Notification(object file, string desModule, string path, string reserve)
		{
			if (Reply == null)
				throw new Exception("down");
			return Reply;
		}
	}

	[Fact]
	public void SendNotifyReachesTheFirstObserverOnce()
	{
		Translator t = new Translator();
		t.ObserverRegister(new Observer { Reply = "busy" });
		t.ObserverRegister(new Observer { Reply = "" });
		Assert.Equal("busy", t.SendNotify("f", "m", "p", ""));
		Assert.Equal("服务器监控程序没有启动", t.SendNotify("f", "m", "p", ""));
		t.ObserverRegister(new Observer());
		Assert.Equal("down", t.SendNotify("f", "m", "p", ""));
	}

	[Fact]
	public void ConcurrentCallsKeepTheLists()
	{
		Translator t = new Translator();
		// Passes if none of the 400000 register and notify calls running in parallel throws.
		Parallel.For(0, 400000, i =>
		{
			t.ObserverRegister(new Observer { Reply = "" });
			t.SendNotify("f", "m", "p", "");
		});
	}
}
