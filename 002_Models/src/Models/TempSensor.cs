/*
 * Names four temperature sensors: left, middle, right and a fourth.
 */
namespace PellaRa.LineGene.Models
{
    public enum TempSensor
    {
        LeftSensor,
        MiddleSensor,
        RightSensor,
        FourSensor
    }
}
