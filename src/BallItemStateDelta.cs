/*
 * Compares two ball states field by field and packs the result into a delta whose 16-bit
 * nullableMask has one bit per field, set when that field is left out. GetDelta builds the mask
 * and copies only the changed values. Serialize writes the mask followed by just the fields whose
 * bit is clear, and Deserialize reads the mask first and then exactly those fields in the same
 * order. Bit positions and field order must match in all three methods, so a new field needs the
 * same bit everywhere.
 */
using LiteNetLib.Utils;

[System.Serializable]
public struct BallItemStateDelta
{
    /// <summary>
    /// Position, scale and velocity components travel as hundredths in a short, so they must lie
    /// within about -327.68 to 327.67 to survive a round trip.
    /// </summary>
    public float PositionX;
    public float PositionY;
    public float PositionZ;

    /// <summary>
    /// Rotation components are written as full floats, unlike the scaled fields.
    /// </summary>
    public float RotationX;
    public float RotationY;
    public float RotationZ;

    public float Scale;

    public float VelocityX;
    public float VelocityY;
    public float VelocityZ;

    /// <summary>
    /// The two byte fields are compared exactly with Equals rather than with a tolerance.
    /// </summary>
    public byte SpeedState;
    public byte Owner;

    /// <summary>
    /// 1 - Property there is empty
    /// 0 - Property there is assigned
    /// </summary>
    public ushort nullableMask { get; private set; }
    /// <summary>
    /// GetDelta always sets bits 12 to 15, so a delta with all twelve field bits set equals 0xffff
    /// and reports no change. A default-constructed delta has mask 0, which means every field is
    /// present, so it reports a change.
    /// </summary>
    public bool HasChanged => nullableMask != 0xffff;

    /// <summary>
    /// For each float field the difference between new and old goes through
    /// MathUtils.ApproximatelyZero with argument 2. If that passes, the field's bit is set and its
    /// value stays 0; otherwise the new value is stored. Example: if only Owner differs, the mask
    /// is 0xffff with bit 11 cleared, 0xf7ff, and Owner alone holds data.
    /// </summary>
    public static BallItemStateDelta GetDelta(BallItemState oldState, BallItemState newState)
    {
        BallItemStateDelta result = new BallItemStateDelta();

        if (MathUtils.ApproximatelyZero(newState.PositionX - oldState.PositionX, 2))
        {
            result.nullableMask |= 0b0000_0000_0000_0001;
        }
        else
        {
            result.PositionX = newState.PositionX;
        }

        if (MathUtils.ApproximatelyZero(newState.PositionY - oldState.PositionY, 2))
        {
            result.nullableMask |= 0b0000_0000_0000_0010;
        }
        else
        {
            result.PositionY = newState.PositionY;
        }

        if (MathUtils.ApproximatelyZero(newState.PositionZ - oldState.PositionZ, 2))
        {
            result.nullableMask |= 0b0000_0000_0000_0100;
        }
        else
        {
            result.PositionZ = newState.PositionZ;
        }

        if (MathUtils.ApproximatelyZero(newState.RotationX - oldState.RotationX, 2))
        {
            result.nullableMask |= 0b0000_0000_0000_1000;
        }
        else
        {
            result.RotationX = newState.RotationX;
        }

        if (MathUtils.ApproximatelyZero(newState.RotationY - oldState.RotationY, 2))
        {
            result.nullableMask |= 0b0000_0000_0001_0000;
        }
        else
        {
            result.RotationY = newState.RotationY;
        }

        if (MathUtils.ApproximatelyZero(newState.RotationZ - oldState.RotationZ, 2))
        {
            result.nullableMask |= 0b0000_0000_0010_0000;
        }
        else
        {
            result.RotationZ = newState.RotationZ;
        }

        if (MathUtils.ApproximatelyZero(newState.Scale - oldState.Scale, 2))
        {
            result.nullableMask |= 0b0000_0000_0100_0000;
        }
        else
        {
            result.Scale = newState.Scale;
        }

        if (MathUtils.ApproximatelyZero(newState.VelocityX - oldState.VelocityX, 2))
        {
            result.nullableMask |= 0b0000_0000_1000_0000;
        }
        else
        {
            result.VelocityX = newState.VelocityX;
        }

        if (MathUtils.ApproximatelyZero(newState.VelocityY - oldState.VelocityY, 2))
        {
            result.nullableMask |= 0b0000_0001_0000_0000;
        }
        else
        {
            result.VelocityY = newState.VelocityY;
        }

        if (MathUtils.ApproximatelyZero(newState.VelocityZ - oldState.VelocityZ, 2))
        {
            result.nullableMask |= 0b0000_0010_0000_0000;
        }
        else
        {
            result.VelocityZ = newState.VelocityZ;
        }

        if (newState.SpeedState.Equals(oldState.SpeedState)) {
            result.nullableMask |= 0b0000_0100_0000_0000;
        }
        else
        {
            result.SpeedState = newState.SpeedState;
        }

        if (newState.Owner.Equals(oldState.Owner)) {
            result.nullableMask |= 0b0000_1000_0000_0000;
        }
        else
        {
            result.Owner = newState.Owner;
        }

        // The four unused high bits are filled so that a delta with nothing changed is exactly
        // 0xffff, the value HasChanged tests for.
        result.nullableMask |= 0b0001_0000_0000_0000;
        result.nullableMask |= 0b0010_0000_0000_0000;
        result.nullableMask |= 0b0100_0000_0000_0000;
        result.nullableMask |= 0b1000_0000_0000_0000;

        return result;
    }

    /// <summary>
    /// The mask goes out first as a ushort, then each present field in bit order; the reader learns
    /// which fields follow only from that mask.
    /// </summary>
    public static void Serialize(NetDataWriter writer, BallItemStateDelta variable)
    {
        ushort nullableMask = variable.nullableMask;
        writer.Put(nullableMask);
        if ((nullableMask & 0b0000_0000_0000_0001) == 0) {
            // Multiplying by 100 and casting keeps hundredths and truncates toward zero: 1.239
            // becomes 123 and reads back as 1.23, and -1.239 becomes -123.
            writer.Put((short)(variable.PositionX * 100f));
        }
        if ((nullableMask & 0b0000_0000_0000_0010) == 0) {
            writer.Put((short)(variable.PositionY * 100f));
        }
        if ((nullableMask & 0b0000_0000_0000_0100) == 0) {
            writer.Put((short)(variable.PositionZ * 100f));
        }

        if ((nullableMask & 0b0000_0000_0000_1000) == 0) {
            writer.Put(variable.RotationX);
        }
        if ((nullableMask & 0b0000_0000_0001_0000) == 0) {
            writer.Put(variable.RotationY);
        }
        if ((nullableMask & 0b0000_0000_0010_0000) == 0) {
            writer.Put(variable.RotationZ);
        }

        if ((nullableMask & 0b0000_0000_0100_0000) == 0) {
            writer.Put((short)(variable.Scale * 100f));
        }

        if ((nullableMask & 0b0000_0000_1000_0000) == 0) {
            writer.Put((short)(variable.VelocityX * 100f));
        }
        if ((nullableMask & 0b0000_0001_0000_0000) == 0) {
            writer.Put((short)(variable.VelocityY * 100f));
        }
        if ((nullableMask & 0b0000_0010_0000_0000) == 0) {
            writer.Put((short)(variable.VelocityZ * 100f));
        }

        if ((nullableMask & 0b0000_0100_0000_0000) == 0) {
            writer.Put(variable.SpeedState);
        }
        if ((nullableMask & 0b0000_1000_0000_0000) == 0) {
            writer.Put(variable.Owner);
        }
    }

    /// <summary>
    /// Mirrors Serialize by reading the mask and then each field whose bit is clear. Fields whose
    /// bit is set stay 0, so consumers must check nullableMask before using a value. The stored
    /// mask keeps whatever high bits the sender wrote.
    /// </summary>
    public static BallItemStateDelta Deserialize(NetDataReader reader)
    {
        BallItemStateDelta result = new BallItemStateDelta();

        ushort nullableMask = reader.GetUShort();
        result.nullableMask = nullableMask;
        if ((nullableMask & 0b0000_0000_0000_0001) == 0) {
            result.PositionX = reader.GetShort() / 100f;
        }
        if ((nullableMask & 0b0000_0000_0000_0010) == 0) {
            result.PositionY = reader.GetShort() / 100f;
        }
        if ((nullableMask & 0b0000_0000_0000_0100) == 0) {
            result.PositionZ = reader.GetShort() / 100f;
        }

        if ((nullableMask & 0b0000_0000_0000_1000) == 0) {
            result.RotationX = reader.GetFloat();
        }
        if ((nullableMask & 0b0000_0000_0001_0000) == 0) {
            result.RotationY = reader.GetFloat();
        }
        if ((nullableMask & 0b0000_0000_0010_0000) == 0) {
            result.RotationZ = reader.GetFloat();
        }

        if ((nullableMask & 0b0000_0000_0100_0000) == 0) {
            result.Scale = reader.GetShort() / 100f;
        }

        if ((nullableMask & 0b0000_0000_1000_0000) == 0) {
            result.VelocityX = reader.GetShort() / 100f;
        }
        if ((nullableMask & 0b0000_0001_0000_0000) == 0) {
            result.VelocityY = reader.GetShort() / 100f;
        }
        if ((nullableMask & 0b0000_0010_0000_0000) == 0) {
            result.VelocityZ = reader.GetShort() / 100f;
        }

        if ((nullableMask & 0b0000_0100_0000_0000) == 0) {
            result.SpeedState = reader.GetByte();
        }

        if ((nullableMask & 0b0000_1000_0000_0000) == 0) {
            result.Owner = reader.GetByte();
        }



        return result;
    }
}
