/*
 * Two contracts: a model lookup from a hardware string, and a hardware version with model.
 */
namespace CalneVel.Hardware
{
    public interface IDevice
    {
        string GetModel(string hardware);
    }

    public interface IDeviceHardware
    {
        string GetVersion();

        string Model { get; }
    }
}
