/*
 * Fills the builder's TemplateList with DeviceObjectItemMapper templates for three function
 * groups: CanMp, CanMpConfigurationManagement and BatControlSequenceConfig. Each template ties a
 * function group and an EFunctionObject to two numbers. The first number is fixed for the whole
 * group (0x2034, 0x2035 or 0x2230). The second counts up from 1 within that group. The three
 * methods share no state except TemplateList, and each appends its entries in exactly the order
 * written, so the list order follows call order and then line order.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
	public partial class ControllerDeviceObjectItemMapperBuilder
	{
		/// <summary>
		/// Adds the CanMp templates, all under 0x2034. The second numbers run 1 to 55 without gaps,
		/// and then one extra State entry reuses 1. When inserting a new entry, keep its second
		/// number unique in the sequence unless it is meant to share one, as State does below.
		/// </summary>
		void BuildCanMp()
		{
			// One local variable is reused for every template. Each Add has already received the
			// object before temp is reassigned, so reassigning it does not change entries already
			// in the list.
			var	temp	= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpInterfaceState,					0x2034, 1);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpLastError,							0x2034, 2);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpNumberOfMessages,						0x2034, 3);
				TemplateList.Add(temp);
			// Second numbers 4 to 8 hold the request objects that start, finalize, reset, start
			// communication and stop communication. They sit together between the counters above
			// and the entry-navigation objects below.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpStartConfigurationRequest,			0x2034, 4);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpFinalizeConfigurationRequest,			0x2034, 5);
				TemplateList.Add(temp);
			temp= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpStartCommunicationRequest,			0x2034, 6);
				TemplateList.Add(temp);
			temp= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpStopCommunicationRequest,				0x2034, 7);
				TemplateList.Add(temp);
			temp= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpResetConfigurationRequest,			0x2034, 8);
				TemplateList.Add(temp);
			// FirstEntry and NextEntry come next at 9 and 10, followed by create-or-update and
			// delete at 11 and 12. Together these four work on configuration entries.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpFirstEntry,							0x2034, 9);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpNextEntry,							0x2034, 10);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpCreateOrUpdateConfigurationEntry,		0x2034, 11);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpDeleteConfigurationEntry,				0x2034, 12);
				TemplateList.Add(temp);
			// These three scale factors at 13 to 15 belong to the group as a whole. Do not confuse
			// them with the per-signal ScaleFactor entries further down at 30, 35, 40 and 45.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignalScalFactor1,					0x2034, 13);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignalScalFactor2,					0x2034, 14);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignalScalFactor3,					0x2034, 15);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpBaudRate,								0x2034, 16);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMp29BitIdAllowed,						0x2034, 17);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpConfigurationName,					0x2034, 18);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpConfigurationVersion,					0x2034, 19);
				TemplateList.Add(temp);
			// Second numbers 20 to 26 describe one message: its CAN id, the 29-bit flag, the send
			// properties and the data length code. The per-signal blocks follow directly after.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpCanId,								0x2034, 20);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpIs29BitSignalId,						0x2034, 21);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSendPropertiesIsSyncId,				0x2034, 22);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSendPropertiesIsSync,					0x2034, 23);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSendPropertiesIsCyclic,				0x2034, 24);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSendPropertyValue,					0x2034, 25);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSendDataLengthCode,					0x2034, 26);
				TemplateList.Add(temp);
			// Each of the four signals takes a block of five consecutive second numbers in the
			// order ByteOrder, StartBit, DataType, ScaleFactor, NameId. Signal n starts at 27 +
			// 5·(n−1), so signal 4 starts at 42 and its NameId is at 46. Inserting a field into
			// one block shifts every later block.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal1ByteOrder,						0x2034, 27);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal1StartBit,						0x2034, 28);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal1DataType,						0x2034, 29);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal1ScaleFactor,					0x2034, 30);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal1NameId,						0x2034, 31);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal2ByteOrder,						0x2034, 32);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal2StartBit,						0x2034, 33);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal2DataType,						0x2034, 34);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal2ScaleFactor,					0x2034, 35);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal2NameId,						0x2034, 36);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal3ByteOrder,						0x2034, 37);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal3StartBit,						0x2034, 38);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal3DataType,						0x2034, 39);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal3ScaleFactor,					0x2034, 40);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal3NameId,						0x2034, 41);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal4ByteOrder,						0x2034, 42);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal4StartBit,						0x2034, 43);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal4DataType,						0x2034, 44);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal4ScaleFactor,					0x2034, 45);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpSignal4NameId,						0x2034, 46);
				TemplateList.Add(temp);
			// After the signal blocks come status, version, watchdog, return-code and capacity
			// objects at 47 to 54. The Tx and Rx maximums sit directly after the overall maximum
			// at 51.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpStatusCounter,						0x2034, 47);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpInterfaceVersion,						0x2034, 48);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpWatchdogTimeout,						0x2034, 49);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpReturnCode,							0x2034, 50);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpMaximumNumberOfMessages,				0x2034, 51);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpMaximumNumberOfTxMessages,			0x2034, 52);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpMaximumNumberOfRxMessages,			0x2034, 53);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.CanMpWatchdogRemainingTimeout,				0x2034, 54);
				TemplateList.Add(temp);
			// SetSyncSignal takes 55, the last value in the unbroken sequence. A new CanMp entry
			// added after it would take 56.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.SetSyncSignal,								0x2034, 55);
				TemplateList.Add(temp);
			// State is listed under the CanMp group but is a general EFunctionObject member rather
			// than a CanMp-prefixed one. It carries the same number pair 0x2034, 1 as
			// CanMpInterfaceState, so the list holds two templates with that pair.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMp, EFunctionObject.State,										0x2034, 1);
				TemplateList.Add(temp);
		}
		/// <summary>
		/// Adds the configuration-management templates under 0x2035, numbered 1 to 11 without gaps
		/// and without any repeated pair.
		/// </summary>
		void BuildCanMpConfigurationManagement()
		{
			// The first three entries describe the active configuration by id, name and time
			// stamp. The store, auto-load, delete and load objects take 4 to 7.
			var	temp	= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementActualConfigurationId,			0x2035, 1);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementActualConfigurationName,			0x2035, 2);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementActualConfigurationTimeStamp,			0x2035, 3);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementStoreConfiguration,					0x2035, 4);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementAutoLoadConfigurationId,			0x2035, 5);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementDeleteConfiguration,				0x2035, 6);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementLoadConfiguration,				0x2035, 7);
				TemplateList.Add(temp);
			// GetFirstHeader and GetNextHeader are adjacent at 8 and 9, like FirstEntry and
			// NextEntry in CanMp. The count of stored configurations and the maximum header size
			// close the group at 10 and 11.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementGetFirstHeader,					0x2035, 8);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementGetNextHeader,						0x2035, 9);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementNumberOfConfigurations,			0x2035, 10);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.CanMpConfigurationManagement, EFunctionObject.CanMpConfigurationManagementMaximumHeaderSize,				0x2035, 11);
				TemplateList.Add(temp);
		}
		/// <summary>
		/// Adds the BatControlSequenceConfig templates under 0x2230, numbered 1 to 7 without gaps.
		/// It is the shortest of the three groups and writes to the same TemplateList as the
		/// others.
		/// </summary>
		void BuildBatControlSequenceConfig()
		{
			// FirstSequence at 1 and NewSequence at 3 are separated by SequenceName at 2. The
			// numbering follows the order written, not any grouping by kind of object.
			var temp	= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlFirstSequence,		0x2230, 1);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlSequenceName,		0x2230, 2);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlNewSequence,			0x2230, 3);
				TemplateList.Add(temp);
			// Start mode and repetition count take 4 and 5. They come before the two status-like
			// entries at the end of the group.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlSequenceStartMode,	0x2230, 4);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlSequenceRepetition,	0x2230, 5);
				TemplateList.Add(temp);
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlSequenceErrorCode,	0x2230, 6);
				TemplateList.Add(temp);
			// OperationState is the last entry at 7, right after the error code at 6. Any new
			// BatControl entry added after it would continue at 8 under 0x2230.
			temp		= new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceConfig, EFunctionObject.BatControlSequenceOperationState,	0x2230, 7);
				TemplateList.Add(temp);
		}
	}
}
