public enum Vehicles
{
    YellowCar,
    BlackCar
}
