/*
 * Extends MSClientProxy2 with the IAppService3 calls. Its constructor opens a single IAppService3
 * channel through the inherited GetGeneralFactoryChannel, and each method forwards to it through
 * Channel3. Inherited calls, Close and Dispose use the same channel and factory.
 */
using System.Runtime.InteropServices;
using System.ServiceModel;
using ExternalInterface;

namespace ProductPointProEConnector
{
	[ComVisible(false)]
	public class MSClientProxy3 : MSClientProxy2, IAppService3
	{
		public MSClientProxy3(string agentVer, int interfaceVer, string endPointAddress)
		{
			_proxyChannel = GetGeneralFactoryChannel<IAppService3>(agentVer, interfaceVer, endPointAddress);
		}

		protected MSClientProxy3()
		{
		}

		protected IAppService3 Channel3
		{
			get { return (IAppService3)_proxyChannel; }
		}

		public bool CacheModels3( int numofModels, string[] modelNames )
		{
			return Channel3.CacheModels3( numofModels, modelNames );
		}

		public bool SubscribeToModelChange3(bool bSubscUnsubsc, RTAMdlChangeType nType, AppItemInfo[] modelNames, out bool bOk)
		{
			return Channel3.SubscribeToModelChange3(bSubscUnsubsc, nType, modelNames, out bOk);
		}

		public bool GetChangedModels3(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames, out bool bOk)
		{
			return Channel3.GetChangedModels3(nType, modelNames, out changedModelNames, out bOk);
		}
	}
}
