namespace KactusDiscovery
{
	using System.ServiceModel;

	/// <summary>
	/// Opens a session channel of contract T to the application server at net.tcp://valueA:valueB/,
	/// valueA being the server's host name or address and valueB its port.
	/// </summary>
	public class ServiceWrapper<T>
	{
		public T Channel;

		public ServiceWrapper(string valueA, string valueB)
		{
			// Security None: Mono has no Windows stream security.
			NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
			Channel = new ChannelFactory<T>(binding, new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/")).CreateChannel();
		}
	}
}
