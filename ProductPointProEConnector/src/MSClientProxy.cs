/*
 * Client-side proxies that open one WCF channel to the agent service and pass each service method
 * straight through to it. A public constructor calls GetGeneralFactoryChannel, which keeps the
 * ChannelFactory in _channelFactory and returns the opened channel that is stored in
 * _proxyChannel. Every other member reads those two fields. MSClientProxy2 reuses the protected
 * parameterless constructor so that only one channel is opened, typed for its own wider contract,
 * and its Channel2 property casts the same field. Abort, Close and Dispose end the channel and
 * dispose the factory, and only Dispose catches errors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceModel;
using ExternalInterface;

namespace ProductPointProEConnector
{
	[ComVisible(false)]
	public class MSClientProxy : IAppService, IDisposable, IProeServiceInterface
	{
		/// <summary>
		/// Holds the channel opened by the most derived constructor. The channel object also
		/// implements IClientChannel, which InnerChannel and State rely on.
		/// </summary>
		protected IAppService _proxyChannel;
		/// <summary>
		/// Kept only to be disposed. It stays null when only the protected constructor ran, and
		/// then Abort, Close and Dispose do nothing.
		/// </summary>
		protected IDisposable _channelFactory;

		/// <summary>
		/// Opens nothing, so a derived class can open a channel of its own contract type instead of
		/// a second IAppService channel.
		/// </summary>
		protected MSClientProxy()
		{
		}

		public MSClientProxy(string agentVer, int interfaceVer, string endPointAddress)
		{
			_proxyChannel = GetGeneralFactoryChannel<IAppService>(agentVer, interfaceVer, endPointAddress);
		}

		protected IClientChannel InnerChannel
		{
			get { return (IClientChannel)_proxyChannel; }
		}

		protected CommunicationState State
		{
			get { return InnerChannel.State; }
		}

		protected IAppService Channel
		{
			get { return _proxyChannel; }
		}

		/// <summary>
		/// Builds a factory over AppNetNamedPipeBinding and points it at endPointAddress or, when
		/// that is null, at the address GlobalExternalConst.BuildServiceAddress derives from
		/// agentVer and interfaceVer. It then creates and opens a channel of contract T.
		/// </summary>
		protected T GetGeneralFactoryChannel<T>(string agentVer, int interfaceVer, string endPointAddress)
		{
			if (Logger.DoLog())
			{
				// The logged address is chosen by the same null rule as the endpoint set below.
				Logger.Log("Creating {0} Address={1}", typeof(T), endPointAddress ?? GlobalExternalConst.BuildServiceAddress(agentVer, interfaceVer));
			}

			ChannelFactory<T> factory = new ChannelFactory<T>(new AppNetNamedPipeBinding());
			// The factory is stored before the channel is opened. If the open fails, the constructor
			// leaves no object to dispose, so the channel and the factory are aborted here.
			_channelFactory = factory;
			factory.Endpoint.Address = new EndpointAddress(new Uri(endPointAddress ?? GlobalExternalConst.BuildServiceAddress(agentVer, interfaceVer)));

			// The channel gets a 60-minute operation timeout, so a single forwarded call may block
			// that long before it times out.
			T channel = factory.CreateChannel();
			((IClientChannel)channel).OperationTimeout = TimeSpan.FromMinutes(60);
			try
			{
				((IClientChannel)channel).Open();
			}
			catch
			{
				((IClientChannel)channel).Abort();
				factory.Abort();
				throw;
			}
			// Returned already open, so callers need no separate Open step before the first call.
			return channel;
		}

		public Guid BindToAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			// Each forwarding member passes its arguments, including out and ref parameters,
			// straight to the channel and returns its result. Communication errors and service
			// faults reach the caller unchanged.
			return Channel.BindToAgent(serverInfo, appInfo, userInfo, sessionId);
		}

		public Guid UnBindFromAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			return Channel.UnBindFromAgent(serverInfo, appInfo, userInfo, sessionId);
		}

		public string OpenForRead(string path, ContentType cntntType)
		{
			return Channel.OpenForRead(path, cntntType);
		}

		public string OpenForWrite(string modelToSave, ContentType cntntType)
		{
			return Channel.OpenForWrite(modelToSave, cntntType);
		}

		public AppItemInfo GetItemByPath(string path)
		{
			return Channel.GetItemByPath(path);
		}

		public AppItemInfo GetItemTreeByPath(string path, out AppItemInfo[] depList, out AppItemInfo[] instList)
		{
			return Channel.GetItemTreeByPath(path, out depList, out instList);
		}

		public bool SetContext(string path)
		{
			return Channel.SetContext(path);
		}

		public bool OpenTransaction()
		{
			return Channel.OpenTransaction();
		}

		public bool AbortTransaction(out List<TransactionMessage> errors)
		{
			return Channel.AbortTransaction(out errors);
		}

		public bool CommitTransaction(out List<TransactionMessage> errors)
		{
			return Channel.CommitTransaction(out errors);
		}

		public bool TestTransaction(out List<TransactionMessage> errors)
		{
			return Channel.TestTransaction(out errors);
		}

		public int GetSyncStatus()
		{
			return Channel.GetSyncStatus();
		}

		public int GetSyncDemandMode()
		{
			return Channel.GetSyncDemandMode();
		}

		public void ChangeSyncDemandMode()
		{
			Channel.ChangeSyncDemandMode();
		}

		public string LibrarySearch(string dirname, string in_entry, string inst_name)
		{
			return Channel.LibrarySearch(dirname, in_entry, inst_name);
		}

		public string[] GetAutoNumber(int numModels)
		{
			return Channel.GetAutoNumber(numModels);
		}

		public bool SynchronizeContent()
		{
			return Channel.SynchronizeContent();
		}

		public bool FileOperation(FileOperationActions nAction, string name)
		{
			return Channel.FileOperation(nAction, name);
		}

		public bool AddTransHint(string protocol, int[] nTypeModeRetrConfl, string text, string objName)
		{
			// The channel object must also implement IProeServiceInterface, otherwise this cast
			// throws InvalidCastException. SetContentHints and ReleaseContentHints below cast the
			// same way.
			return ((IProeServiceInterface)Channel).AddTransHint(protocol, nTypeModeRetrConfl, text, objName);
		}

		public bool CreateVersion(string itemFullPath, AppItemInfo model, AppItemInfo[] depList, AppItemInfo[] instList)
		{
			return Channel.CreateVersion(itemFullPath, model, depList, instList);
		}

		public IList<ITableConfig> GetTableConfigs()
		{
			return Channel.GetTableConfigs();
		}

		public string GetDefaultTableConfig()
		{
			return Channel.GetDefaultTableConfig();
		}

		public string GetServerFolderPageUrl(string path)
		{
			return Channel.GetServerFolderPageUrl(path);
		}

		public string GetDefaultSaveLocation(string serverName, string serverUrl)
		{
			return Channel.GetDefaultSaveLocation(serverName, serverUrl);
		}

		public bool GetRTAInfo(RTAInfoType type, AppItemInfo[] modelNames, out AppItemInfo[] outNames)
		{
			return Channel.GetRTAInfo(type, modelNames, out outNames);
		}

		public BrowserOpenRes OpenBrowser(string protocol, string browserPath, string filter, BrowserOpenMode openMode)
		{
			return Channel.OpenBrowser(protocol, browserPath, filter, openMode);
		}

		public bool GetBrowserItems(string browserId, int nStartFrom, ITableConfig tableConfig, out AppItemInfo[] items, out string[][] itemDetails)
		{
			return Channel.GetBrowserItems(browserId, nStartFrom, tableConfig, out items, out itemDetails);
		}

		public AppItemInfo GetItemByIndx(string id, int indx)
		{
			return Channel.GetItemByIndx(id, indx);
		}

		public void CloseBrowser(string id)
		{
			Channel.CloseBrowser(id);
		}

		public int GetItemCount(string id)
		{
			return Channel.GetItemCount(id);
		}

		public string GetCellValue(string browserId, string name, int row, int col)
		{
			return Channel.GetCellValue(browserId, name, row, col);
		}

		public bool SelectTableConfig(string tableConfig)
		{
			return Channel.SelectTableConfig(tableConfig);
		}

		public void SetContentHints(string objName, string model, SecondaryDepType type, RetrFileMode retr)
		{
			((IProeServiceInterface)Channel).SetContentHints(objName, model, type, retr);
		}

		public void ReleaseContentHints(string objName)
		{
			((IProeServiceInterface)Channel).ReleaseContentHints(objName);
		}

		public void Ping()
		{
			Channel.Ping();
		}

		public bool GetItemsStatus(AppItemInfo[] names, TypeOfStatus status, out AppItemInfo[] outInfos, out AppItemInfo message)
		{
			return Channel.GetItemsStatus(names, status, out outInfos, out message);
		}

		public bool LockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos)
		{
			return Channel.LockItems(names, action, out outInfos);
		}

		public bool UnlockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos)
		{
			return Channel.UnlockItems(names, action, out outInfos);
		}

		[OperationContract]
		public bool GetRenameInfos(out AppRenameInfo[] outInfos)
		{
			return Channel.GetRenameInfos(out outInfos);
		}

		[OperationContract]
		public bool ClearRenameInfos()
		{
			return Channel.ClearRenameInfos();
		}

		[OperationContract]
		public bool AcknowledgeModelState(AppItemInfo[] modelNames, ModelStatusType modelStatus)
		{
			return Channel.AcknowledgeModelState(modelNames, modelStatus);
		}

		/// <summary>
		/// Acts only on a faulted channel: it aborts it, disposes the factory and returns true. In
		/// any other state, or with no factory, it returns false and leaves the channel as it was.
		/// </summary>
		public bool Abort()
		{
			if (_channelFactory != null && State == CommunicationState.Faulted)
			{
				if (Logger.DoLog())
				{
					Logger.Log("Aborting {0} State {1}", _proxyChannel.GetType().Name, State);
				}
				InnerChannel.Abort();
				_channelFactory.Dispose();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike Dispose, a failing Close is not caught. The exception reaches the caller and the
		/// factory is then not disposed.
		/// </summary>
		public void Close()
		{
			if (_channelFactory != null)
			{
				if (Logger.DoLog())
				{
					Logger.Log("Closing {0} State {1}", _proxyChannel.GetType().Name, State);
				}
				InnerChannel.Close();
				_channelFactory.Dispose();
			}
		}

		/// <summary>
		/// Never throws. Open or opening channels are closed, or aborted when the close fails, faulted
		/// ones are aborted, and other states are left alone. Errors are only logged.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (_channelFactory != null)
				{
					if (Logger.DoLog())
					{
						Logger.Log("Disposing {0} State {1}", _proxyChannel.GetType().Name, State);
					}

					// For a channel that is already closed, closing or only created, nothing is
					// done to the channel, but the factory is still disposed after the switch.
					switch (State)
					{
						case CommunicationState.Opening:
						case CommunicationState.Opened:
							try
							{
								InnerChannel.Close();
							}
							catch (Exception ex)
							{
								if (Logger.DoLog())
								{
									Logger.Log(ex);
								}
								// Abort releases the channel at once when the orderly close has
								// just failed.
								InnerChannel.Abort();
							}
							break;
						case CommunicationState.Faulted:
							InnerChannel.Abort();
							break;
					}
					// Disposed after the channel has been dealt with, whatever its state was.
					_channelFactory.Dispose();
				}
			}
			catch (Exception ex)
			{
				if (Logger.DoLog())
				{
					Logger.Log(ex);
				}
			}
		}
	}

	[ComVisible(false)]
	public class MSClientProxy2 : MSClientProxy, IAppService2
	{
		/// <summary>
		/// The protected base constructor runs first and opens nothing. This one then opens a
		/// single IAppService2 channel, and inherited IAppService calls share it, since the
		/// assignment to an IAppService field needs IAppService2 to extend IAppService.
		/// </summary>
		public MSClientProxy2(string agentVer, int interfaceVer, string endPointAddress)
		{
			_proxyChannel = GetGeneralFactoryChannel<IAppService2>(agentVer, interfaceVer, endPointAddress);
		}

		protected MSClientProxy2()
		{
		}

		/// <summary>
		/// The cast needs the stored channel to implement IAppService2, which holds for the channel
		/// opened by this class's public constructor.
		/// </summary>
		protected IAppService2 Channel2
		{
			get { return (IAppService2)_proxyChannel; }
		}

		public bool SubscribeToModelChange(bool bSubscUnsubsc, RTAMdlChangeType nType, AppItemInfo[] modelNames)
		{
			return Channel2.SubscribeToModelChange(bSubscUnsubsc, nType, modelNames);
		}

		public bool GetParameter(string paramName, ref string paramValue)
		{
			return Channel2.GetParameter(paramName, ref paramValue);
		}

		public bool SetParameter(string paramName, ref string paramValue)
		{
			return Channel2.SetParameter(paramName, ref paramValue);
		}

		public bool GetModifiedModelInfo(string token, out AppItemInfo[] modelNames)
		{
			return Channel2.GetModifiedModelInfo(token, out modelNames);
		}

		public bool GetChangedModels(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames)
		{
			return Channel2.GetChangedModels(nType, modelNames, out changedModelNames);
		}

		public bool RenameServerObjects(AppItemInfo[] oldNames, AppItemInfo[] newNames)
		{
			return Channel2.RenameServerObjects(oldNames, newNames);
		}

		public bool SetContentHints2(string objName, string model, SecondaryDepType type, RetrFileMode retr)
		{
			return Channel2.SetContentHints2(objName, model, type, retr);
		}

		public bool OpenForRead2(string modelToRead, ContentType cntntType, out string path)
		{
			return Channel2.OpenForRead2(modelToRead, cntntType, out path);
		}

		public bool LibraryBatchSearch(string path, string[] trgtNames, string[] instNames, out string[] foolNames, out bool bOK)
		{
			return Channel2.LibraryBatchSearch(path, trgtNames, instNames, out foolNames, out bOK);
		}

		public bool AddTransHint2(string protocol, int[] nTypeModeRetrConfl, string text, string objName, out bool bSucceed)
		{
			return Channel2.AddTransHint2(protocol, nTypeModeRetrConfl, text, objName, out bSucceed);
		}

		public bool GetTableConfigs2(out System.Collections.Generic.IList<ITableConfig> configs)
		{
			return Channel2.GetTableConfigs2(out configs);
		}

		public bool GetBrowserItems2(string browserId, int nStartFrom,
				out AppItemInfo[] items,
				out string[][] itemDetails,
				out object[][] itemsValues,
				out bool bSucceed)
		{
			return Channel2.GetBrowserItems2(browserId, nStartFrom,
				out items,
				out itemDetails,
				out itemsValues,
				out bSucceed);
		}

		public bool OpenBrowser2(string protocol, string browserPath, string filter, BrowserOpenMode openMode, out BrowserOpenRes browser)
		{
			return Channel2.OpenBrowser2(protocol, browserPath, filter, openMode, out browser);
		}

		public bool GetChangedModelInfo(string modelName, out AppItemInfo modelInfo)
		{
			return Channel2.GetChangedModelInfo(modelName, out modelInfo);
		}

		public bool GetGlobalParamDefSetL03(out bool bOk, out string[] toolTips, out AppValueL03Def[] paramList)
		{
				return Channel2.GetGlobalParamDefSetL03(out bOk, out toolTips, out paramList);
		}

		public bool GetSystemParam(string objName, out NmbProeParam[] attrs)
		{
			return Channel2.GetSystemParam(objName, out attrs);
		}

		public string GetCellValue2(string browserId, string name, int row, int col, out object value)
		{
			return Channel2.GetCellValue2(browserId, name, row, col, out value);
		}

		public bool GetRenameInfos2(out AppItemInfo[] outInfos, out bool bOk)
		{
			return Channel2.GetRenameInfos2(out outInfos, out bOk);
		}
	}
}
