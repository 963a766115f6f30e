/*
 * Hosts a Translator singleton on a loopback TCP channel, then reaches it through a proxy URL as a
 * remote client would. It registers a Monitor that prints each notification and sends the same
 * notification twice, printing each reply in quotes.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Translation;

class Monitor : MarshalByRefObject, Translator.IObserver
{
	public string Notification(object file, string desModule, string path, string reserve)
	{
		Console.WriteLine("monitor: " + file + " for " + desModule);
		return "";
	}
}

class Notify
{
	static void Main()
	{
		Hashtable props = new Hashtable();
		props["port"] = 8085;
		props["bindTo"] = "127.0.0.1";
		BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
		// Full filter level lets the server deserialize the Monitor reference passed to
		// ObserverRegister, which the default Low level rejects.
		formatter.TypeFilterLevel = TypeFilterLevel.Full;
		ChannelServices.RegisterChannel(new TcpChannel(props, null, formatter), false);
		RemotingConfiguration.RegisterWellKnownServiceType(typeof(Translator), "Translator", WellKnownObjectMode.Singleton);
		Translator translator = (Translator)Activator.GetObject(typeof(Translator), "tcp://localhost:8085/Translator");
		translator.ObserverRegister(new Monitor());
		for (int i = 0; i < 2; i++)
			Console.WriteLine("\"" + translator.SendNotify("a.doc", "archive", "/in", "") + "\"");
	}
}
