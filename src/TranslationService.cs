/*
 * Relays a remoted call to observers held in one shared static list. Registering and sending both
 * lock that list, and each send empties it, so an observer must register again before every
 * notification.
 */
using System;
using System.Collections;

namespace Translation
{
	public class Translator : MarshalByRefObject
	{
		private static ArrayList observers=new ArrayList();
		

		public interface IObserver
		{
			// 发送信息
			string Notification(object file,string desModule,string path,string reserve);
		}
		public Translator()
		{
		}
	
		// 注册信号接受者
		public void ObserverRegister(IObserver obser)
		{
			lock(observers)
				observers.Add(obser);
		}
	

		// 发送信号
		public string SendNotify(object file,string Module,string Path,string reserve)
		{
			string res="";
			ArrayList temp;
			lock(observers)
			{
				// The list is copied and cleared together, so any observers after the first are
				// dropped without being called.
				temp=(ArrayList)(observers.Clone());
				observers.Clear();
			}
			if(temp.Count==0)
			{
				res="服务器监控程序没有启动";
			}
			else
			{
				for(int i=0;i<temp.Count;i++)
				{
					IObserver obser=(IObserver)(temp[i]);
					try
					{
						string errMsg=obser.Notification(file,Module,Path,reserve);
						if(errMsg=="")
							res="";
						else
							res=errMsg;
					}
					catch(Exception ex)
					{
						res = ex.Message;
					}
					// Only the first observer is called, and its returned string or exception
					// message becomes the result.
					break;
				}
			}
			return res;
		}

		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease ls = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			// A zero initial lease keeps this remoted object alive with no expiry.
			if(ls.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
				ls.InitialLeaseTime = TimeSpan.Zero;			
			return ls;
		}
	}
}
