// Stand-in for the WCF channel to the agent. Mono's WCF cannot open the named-pipe session channel
// that MSClientProxy3 asks for, so this subclass uses its protected constructor and hands it an
// in-process agent as the channel: every call still runs through the proxies' own code.
using ExternalInterface;
using ProductPointProEConnector;

namespace Stubs
{
	public class StandInProxy : MSClientProxy3
	{
		public StandInProxy(IAppService3 agent)
		{
			_proxyChannel = agent;
		}
	}
}
