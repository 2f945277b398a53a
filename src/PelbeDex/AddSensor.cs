/*
 * Callback type taking a ConnectedDevice and an array of ConnectedPort.
 */
using RalsaRo;
namespace PelbeDex
{
    public delegate void AddSensorDelegate (ConnectedDevice device, ConnectedPort[] updated_port_list);
}
