/*
 * Registers battery-control and support item mappers for the controller mapper builder. Each
 * private method builds a fixed set of DeviceObjectItemMapper entries for one function group and
 * appends them to the shared TemplateList. Every entry pairs a group and a function object with
 * two numbers: one shared by the whole method, and one that tells its entries apart. The methods
 * read no input and change no state other than TemplateList. Nothing in them guards against a
 * repeated call, so running one twice adds its entries again unless TemplateList itself refuses
 * them.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Adds ten mappers for the BatControlBlockConfig group. All of them use the shared number
        /// 8753 and take item numbers 1 to 10 in the order they are created. The first/next/new
        /// naming pattern appears twice here: for blocks at 1 to 3 and for argument ids at 6 to 8.
        /// </summary>
        private void BuildBatControlBlockConfig()
        {
            // The group and 8753 repeat on every line of this method, so only the fourth argument
            // and the EFunctionObject value tell these entries apart. A new item needs a fourth
            // value not already taken here, which would be 11 after the current last entry.
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlFirstBlock, 8753, 1);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlNextBlock, 8753, 2);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlNewBlock, 8753, 3);
            TemplateList.Add(t3);

            // Enable and Function sit at 4 and 5, between the block trio and the argument trio.
            // Renumbering them would shift which object each number is paired with.
            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockEnable, 8753, 4);
            TemplateList.Add(t4);

            var t5 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockFunction, 8753, 5);
            TemplateList.Add(t5);

            // The argument ids take the same first, next, new order as the block items at 1 to 3,
            // with numbers 6, 7 and 8. The argument value follows at 9.
            var t6 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockFirstArgumentId, 8753, 6);
            TemplateList.Add(t6);

            var t7 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockNextArgumentId, 8753, 7);
            TemplateList.Add(t7);

            var t8 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockNewArgumentId, 8753, 8);
            TemplateList.Add(t8);

            var t9 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockArgumentValue, 8753, 9);
            TemplateList.Add(t9);

            // PhaseEndDelay takes the last number, 10, and is the only item in this group outside
            // the two trios, Enable, Function and the argument value.
            var t10 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBlockConfig, EFunctionObject.BatControlBlockPhaseEndDelay, 8753, 10);
            TemplateList.Add(t10);
        }

        /// <summary>
        /// Adds eight mappers for the BatControlStopCriterionConfig group under the shared number
        /// 8754, with item numbers 1 to 8. Unlike the block and action methods, it has two "new"
        /// items, NewOr at 3 and NewAnd at 4, after first at 1 and next at 2.
        /// </summary>
        private void BuildBatControlStopCriterionConfig()
        {
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlFirstStopCriterion, 8754, 1);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlNextStopCriterion, 8754, 2);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlNewOrStopCriterion, 8754, 3);
            TemplateList.Add(t3);

            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlNewAndStopCriterion, 8754, 4);
            TemplateList.Add(t4);

            // The compare criterion, operator and value take 5, 6 and 7 in that order, and the
            // logic group number closes the group at 8.
            var t5 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlStopCriterionCompareCriterion, 8754, 5);
            TemplateList.Add(t5);

            var t6 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlStopCriterionCompareOperator, 8754, 6);
            TemplateList.Add(t6);

            var t7 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlStopCriterionCompareValue, 8754, 7);
            TemplateList.Add(t7);

            var t8 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlStopCriterionConfig, EFunctionObject.BatControlStopCriterionLogicGroupNumber, 8754, 8);
            TemplateList.Add(t8);
        }

        /// <summary>
        /// Adds nine mappers for the BatControlActionConfig group under the shared number 8755,
        /// with item numbers 1 to 9. The layout mirrors the block config: first/next/new at 1 to 3,
        /// a type at 4 where the block has Enable, function at 5, an argument-id trio at 6 to 8 and
        /// the argument value at 9. It has no counterpart to the block's phase end delay at 10.
        /// </summary>
        private void BuildBatControlActionConfig()
        {
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlFirstAction, 8755, 1);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlNextAction, 8755, 2);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlNewAction, 8755, 3);
            TemplateList.Add(t3);

            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionType, 8755, 4);
            TemplateList.Add(t4);

            var t5 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionFunction, 8755, 5);
            TemplateList.Add(t5);

            var t6 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionFirstArgumentId, 8755, 6);
            TemplateList.Add(t6);

            var t7 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionNextArgumentId, 8755, 7);
            TemplateList.Add(t7);

            var t8 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionNewArgumentId, 8755, 8);
            TemplateList.Add(t8);

            var t9 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlActionConfig, EFunctionObject.BatControlActionArgumentValue, 8755, 9);
            TemplateList.Add(t9);
        }

        /// <summary>
        /// Adds four mappers for the BatControlSequenceRun group under the shared number 8756:
        /// state at 1, command at 2, repetition number at 3 and active block id at 4.
        /// </summary>
        private void BuildBatControlSequenceRun()
        {
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceRun, EFunctionObject.BatControlSequenceRunState, 8756, 1);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceRun, EFunctionObject.BatControlSequenceRunCommand, 8756, 2);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceRun, EFunctionObject.BatControlSequenceRunRepetitionNr, 8756, 3);
            TemplateList.Add(t3);

            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlSequenceRun, EFunctionObject.BatControlSequenceRunActiveBlockId, 8756, 4);
            TemplateList.Add(t4);
        }

        /// <summary>
        /// Adds seventeen mappers for the BatControlBatteryConfig group under the shared number
        /// 8758, with item numbers 1 to 17. Operation state, error code and name come first at 1 to
        /// 3, followed by nominal voltage at 4 and rated capacity at 5.
        /// </summary>
        private void BuildBatControlBatteryConfig()
        {
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigBatteryOperationState, 8758, 1);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigErrorCode, 8758, 2);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigBatteryName, 8758, 3);
            TemplateList.Add(t3);

            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigNominalVoltage, 8758, 4);
            TemplateList.Add(t4);

            var t5 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigRatedCapacity, 8758, 5);
            TemplateList.Add(t5);

            // The limits come in max/min pairs for voltage, current and power at 6 to 11. The
            // error levels at 12 to 17 repeat the same max/min order.
            var t6 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigVoltageMax, 8758, 6);
            TemplateList.Add(t6);

            var t7 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigVoltageMin, 8758, 7);
            TemplateList.Add(t7);

            var t8 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigCurrentMax, 8758, 8);
            TemplateList.Add(t8);

            var t9 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigCurrentMin, 8758, 9);
            TemplateList.Add(t9);

            var t10 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigPowerMax, 8758, 10);
            TemplateList.Add(t10);

            var t11 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigPowerMin, 8758, 11);
            TemplateList.Add(t11);

            // Each error level's item number is its limit's number plus six. For example,
            // VoltageMax is 6 and MaxVoltageErrorLevel is 12, and CurrentMin is 9 and
            // MinCurrentErrorLevel is 15. Inserting an item in the middle would break this offset.
            var t12 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMaxVoltageErrorLevel, 8758, 12);
            TemplateList.Add(t12);

            var t13 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMinVoltageErrorLevel, 8758, 13);
            TemplateList.Add(t13);

            var t14 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMaxCurrentErrorLevel, 8758, 14);
            TemplateList.Add(t14);

            var t15 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMinCurrentErrorLevel, 8758, 15);
            TemplateList.Add(t15);

            var t16 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMaxPowerErrorLevel, 8758, 16);
            TemplateList.Add(t16);

            var t17 = new DeviceObjectItemMapper(EFunctionsGroups.BatControlBatteryConfig, EFunctionObject.BatControlBatteryConfigMinPowerErrorLevel, 8758, 17);
            TemplateList.Add(t17);
        }

        /// <summary>
        /// Adds twenty-six mappers for the SupportObjects group under the shared number 8338.
        /// Unlike the other methods, item numbers here start at 0 and are not contiguous. They fall
        /// in runs that begin at multiples of sixteen: 0 to 7, 16 to 19, 32 to 33, 48 to 55 and 64
        /// to 67, which add up to 8 + 4 + 2 + 8 + 4 = 26 entries.
        /// </summary>
        private void BuildSupportObjects()
        {
            // The first run, 0 to 7, holds the system states, function generator state, digital
            // outputs and inputs, system incident and the set-digital-outputs item. The customised
            // system state sits at 3.
            var t1 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSystemStateFastChanging, 8338, 0);
            TemplateList.Add(t1);

            var t2 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSystemStateSlowChanging, 8338, 1);
            TemplateList.Add(t2);

            var t3 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsFunctionGeneratorState, 8338, 2);
            TemplateList.Add(t3);

            var t4 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSystemStateCustomisedOne, 8338, 3);
            TemplateList.Add(t4);

            var t5 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsDigitalOutputs, 8338, 4);
            TemplateList.Add(t5);

            var t6 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsDigitalInputs, 8338, 5);
            TemplateList.Add(t6);

            var t7 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSystemIncident, 8338, 6);
            TemplateList.Add(t7);

            var t8 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSetDigitalOutputs, 8338, 7);
            TemplateList.Add(t8);

            // The serial number is split over four items, parts one to four at 16 to 19. Any code
            // that joins them depends on this order.
            var t9 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSerialNumberPartOne, 8338, 16);
            TemplateList.Add(t9);

            var t10 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSerialNumberPartTwo, 8338, 17);
            TemplateList.Add(t10);

            var t11 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSerialNumberPartThree, 8338, 18);
            TemplateList.Add(t11);

            var t12 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSerialNumberPartFour, 8338, 19);
            TemplateList.Add(t12);

            // The second run holds only two items: the load min/max observe at 32 and the
            // reference slopes enable at 33.
            var t13 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsLoadMinMaxObserve, 8338, 32);
            TemplateList.Add(t13);

            var t14 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsRefSlopesEnable, 8338, 33);
            TemplateList.Add(t14);

            // The run at 48 to 55 mixes the command items at 48, 49, 51 and 53 with the function
            // generator at 50 and the first system incident at 52. The run ends with the zero and
            // substitute-zero items at 54 and 55.
            var t15 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsCommands, 8338, 48);
            TemplateList.Add(t15);

            var t16 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsCommandsTwo, 8338, 49);
            TemplateList.Add(t16);

            var t17 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsFunctionGenerator, 8338, 50);
            TemplateList.Add(t17);

            var t18 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsCommandsCustomisedOne, 8338, 51);
            TemplateList.Add(t18);

            var t19 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsFirstSystemIncident, 8338, 52);
            TemplateList.Add(t19);

            var t20 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsCommandsThree, 8338, 53);
            TemplateList.Add(t20);

            var t21 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsZero, 8338, 54);
            TemplateList.Add(t21);

            var t22 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSubstituteZero, 8338, 55);
            TemplateList.Add(t22);

            // The last run is two address/value pairs. The read address at 64 is followed by the
            // read value at 65, and the write address at 66 by the write value at 67. Each pair
            // sits on an even number followed by the next odd one.
            var t23 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSetReadAddress, 8338, 64);
            TemplateList.Add(t23);

            var t24 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsActReadValue, 8338, 65);
            TemplateList.Add(t24);

            var t25 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSetWriteAddress, 8338, 66);
            TemplateList.Add(t25);

            var t26 = new DeviceObjectItemMapper(EFunctionsGroups.SupportObjects, EFunctionObject.SupportObjectsSetWriteValue, 8338, 67);
            TemplateList.Add(t26);
        }
    }
}
