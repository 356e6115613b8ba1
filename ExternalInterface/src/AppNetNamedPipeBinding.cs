/*
 * Configures a transport-secured WCF named-pipe binding with 300-minute timeouts, buffered
 * transfer, at most sixteen connections, no transaction flow, and message and buffer size limits
 * raised to their type maximums.
 */
using System;
using System.ServiceModel;

namespace ExternalInterface {
  public class AppNetNamedPipeBinding : NetNamedPipeBinding{
    public AppNetNamedPipeBinding()
      : base(NetNamedPipeSecurityMode.Transport) {
      // The chained assignment gives all four timeouts the same value.
      this.CloseTimeout =
      this.ReceiveTimeout =
      this.OpenTimeout =
      this.SendTimeout =  TimeSpan.FromMinutes(300);
      this.TransferMode = TransferMode.Buffered;
      this.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
      this.MaxBufferPoolSize = Int64.MaxValue;
      this.MaxBufferSize = Int32.MaxValue;
      this.MaxConnections = 16;
      this.MaxReceivedMessageSize = Int32.MaxValue;
      this.TransactionFlow = false;
      this.TransactionProtocol = TransactionProtocol.OleTransactions;
    }
  }
}
