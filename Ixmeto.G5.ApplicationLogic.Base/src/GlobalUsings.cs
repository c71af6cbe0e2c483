// The files qualify the enums and the repository of 013's mapping namespace by its last name alone
global using DeviceObjectItemMapping = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
