/*
 * Builds, in its constructor, one object-item configuration for each of the controller board and
 * the converter board, and exposes the resulting list together with the logger it was given. Each
 * board goes through the same three steps: a board-specific mapper builder supplies a template
 * list, the list is wrapped with the board's device type, and then the type, the board's object
 * directory and the templates are combined into a configuration. Configurations holds the
 * controller board first and the converter board second.
 */
using System.Collections.Generic;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public class DeviceObjectItemsBuilder : IDeviceObjectItemsBuilder
    {
        public DeviceObjectItemsBuilder(ILogging logger)
        {
            Logger = logger;

            // One helper instance supplies the object directories for both boards.
            ObjectDirectoryHelper objectDirectoryHelper = new ObjectDirectoryHelper();
            List<IDeviceObjectItemsConfiguration> configurations = new List<IDeviceObjectItemsConfiguration>();

            //ControllerBoard
            ControllerDeviceObjectItemMapperBuilder controllerBoardObjectItemTemplateBuilder = new ControllerDeviceObjectItemMapperBuilder();
            IDeviceObjectItemTemplates controllerBoardObjectItemTemplates = new DeviceObjectItemTemplates(controllerBoardObjectItemTemplateBuilder.TemplateList, G5DeviceType.ControllerBoard);
            DeviceObjectItemsConfiguration controllerBoardConfiguration = new DeviceObjectItemsConfiguration(G5DeviceType.ControllerBoard, objectDirectoryHelper.ControllerBoardObjectDirectory, controllerBoardObjectItemTemplates);
            configurations.Add(controllerBoardConfiguration);

            //ConverterBoard
            DcDcDeviceObjectItemMapperBuilder converterBoardObjectItemTemplateBuilder = new DcDcDeviceObjectItemMapperBuilder();
            IDeviceObjectItemTemplates converterBoardObjectItemTemplates = new DeviceObjectItemTemplates(converterBoardObjectItemTemplateBuilder.TemplateList, G5DeviceType.ConverterBoard);
            DeviceObjectItemsConfiguration converterBoardConfiguration = new DeviceObjectItemsConfiguration(G5DeviceType.ConverterBoard, objectDirectoryHelper.ConverterBoardObjectDirectory, converterBoardObjectItemTemplates);
            configurations.Add(converterBoardConfiguration);

            // The list is published only after both configurations have been added.
            Configurations = configurations;
        }

        public ILogging Logger { get; }
        public IList<IDeviceObjectItemsConfiguration> Configurations { get; }
    }
}
