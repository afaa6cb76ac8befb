public enum ThrowableObject
{
    JetPlane,
    ShooterJet
}
