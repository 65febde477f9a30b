/*
 * Defines two protobuf messages in the Army namespace. broadcast_fight_ret holds a map position
 * plus attacking and defending role ids, types, coordinates and counts, and a result code;
 * get_march_path_req holds an owner id and an army id. Each scalar field has a presence bit in
 * _hasBits0, so getters fall back to a zero default and only present fields are hashed, sized,
 * written and merged. Bytes come in through Parser or MergeFrom(CodedInputStream), both ending in
 * InternalMergeFrom, and go out through WriteTo, which ends in InternalWriteTo. CalculateSize must
 * report exactly what InternalWriteTo emits, and unrecognised tags are kept in _unknownFields and
 * written back out.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
namespace Army {

  /// <summary>
  ///broadcast fight ret
  /// </summary>
  public sealed class broadcast_fight_ret : pb::IMessage<broadcast_fight_ret>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Each parse starts from a message built by the parameterless constructor, so it begins with
    /// no presence bits set and Pos null.
    /// </summary>
    private static readonly pb::MessageParser<broadcast_fight_ret> _parser = new pb::MessageParser<broadcast_fight_ret>(() => new broadcast_fight_ret());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it does not recognise. From then on it is
    /// carried through the copy constructor, MergeFrom, Equals, GetHashCode and the write path, so
    /// data outside these fields survives a read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// One presence bit per scalar field, starting at 1 for AttackRoleUid and doubling up to 1024
    /// for FightRet, so 11 bits are in use. Pos has no bit here: it counts as present whenever pos_
    /// is non-null.
    /// </summary>
    private int _hasBits0;

    public const int PosFieldNumber = 1;
    /// <summary>
    /// Presence of Pos is its non-null state, so assigning null is how it is cleared. The setter
    /// takes null without any check.
    /// </summary>
    private global::MapInfo.pos pos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::MapInfo.pos Pos {
      get { return pos_; }
      set {
        pos_ = value;
      }
    }

    /// <summary>Field number for the "attackRoleUid" field.</summary>
    public const int AttackRoleUidFieldNumber = 2;
    private static readonly long AttackRoleUidDefaultValue = 0L;

    private long attackRoleUid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long AttackRoleUid {
      // While bit 1 is clear the getter returns AttackRoleUidDefaultValue instead of the field, so
      // a value left in attackRoleUid_ after ClearAttackRoleUid is hidden rather than erased.
      get { if ((_hasBits0 & 1) != 0) { return attackRoleUid_; } else { return AttackRoleUidDefaultValue; } }
      set {
        // Any assignment, even 0, turns the bit on, so HasAttackRoleUid becomes true and the value
        // is written to the wire.
        _hasBits0 |= 1;
        attackRoleUid_ = value;
      }
    }
    /// <summary>Gets whether the "attackRoleUid" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackRoleUid {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "attackRoleUid" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackRoleUid() {
      // Drops only this field's bit and leaves every other bit alone. attackRoleUid_ keeps its old
      // value until the next set overwrites it.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "attackArmyType" field.</summary>
    public const int AttackArmyTypeFieldNumber = 3;
    private static readonly int AttackArmyTypeDefaultValue = 0;

    private int attackArmyType_;
    /// <summary>
    /// 兵种 0：行军 1：野蛮人 2：集体暴力艺术
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackArmyType {
      get { if ((_hasBits0 & 2) != 0) { return attackArmyType_; } else { return AttackArmyTypeDefaultValue; } }
      set {
        _hasBits0 |= 2;
        attackArmyType_ = value;
      }
    }
    /// <summary>Gets whether the "attackArmyType" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackArmyType {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "attackArmyType" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackArmyType() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "attackArmyX" field.</summary>
    public const int AttackArmyXFieldNumber = 4;
    private static readonly int AttackArmyXDefaultValue = 0;

    private int attackArmyX_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackArmyX {
      get { if ((_hasBits0 & 4) != 0) { return attackArmyX_; } else { return AttackArmyXDefaultValue; } }
      set {
        _hasBits0 |= 4;
        attackArmyX_ = value;
      }
    }
    /// <summary>Gets whether the "attackArmyX" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackArmyX {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "attackArmyX" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackArmyX() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "attackArmyY" field.</summary>
    public const int AttackArmyYFieldNumber = 5;
    private static readonly int AttackArmyYDefaultValue = 0;

    private int attackArmyY_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackArmyY {
      get { if ((_hasBits0 & 8) != 0) { return attackArmyY_; } else { return AttackArmyYDefaultValue; } }
      set {
        _hasBits0 |= 8;
        attackArmyY_ = value;
      }
    }
    /// <summary>Gets whether the "attackArmyY" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackArmyY {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "attackArmyY" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackArmyY() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "attackArmyNumber" field.</summary>
    public const int AttackArmyNumberFieldNumber = 6;
    private static readonly int AttackArmyNumberDefaultValue = 0;

    private int attackArmyNumber_;
    /// <summary>
    /// 数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackArmyNumber {
      get { if ((_hasBits0 & 16) != 0) { return attackArmyNumber_; } else { return AttackArmyNumberDefaultValue; } }
      set {
        _hasBits0 |= 16;
        attackArmyNumber_ = value;
      }
    }
    /// <summary>Gets whether the "attackArmyNumber" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackArmyNumber {
      get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "attackArmyNumber" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackArmyNumber() {
      _hasBits0 &= ~16;
    }

    /// <summary>Field number for the "defenceRoleUid" field.</summary>
    public const int DefenceRoleUidFieldNumber = 7;
    private static readonly long DefenceRoleUidDefaultValue = 0L;

    private long defenceRoleUid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long DefenceRoleUid {
      get { if ((_hasBits0 & 32) != 0) { return defenceRoleUid_; } else { return DefenceRoleUidDefaultValue; } }
      set {
        _hasBits0 |= 32;
        defenceRoleUid_ = value;
      }
    }
    /// <summary>Gets whether the "defenceRoleUid" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefenceRoleUid {
      get { return (_hasBits0 & 32) != 0; }
    }
    /// <summary>Clears the value of the "defenceRoleUid" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefenceRoleUid() {
      _hasBits0 &= ~32;
    }

    /// <summary>Field number for the "defenceArmyType" field.</summary>
    public const int DefenceArmyTypeFieldNumber = 8;
    private static readonly int DefenceArmyTypeDefaultValue = 0;

    private int defenceArmyType_;
    /// <summary>
    /// 兵种 0：行军 1：野蛮人 2：集体暴力艺术
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefenceArmyType {
      get { if ((_hasBits0 & 64) != 0) { return defenceArmyType_; } else { return DefenceArmyTypeDefaultValue; } }
      set {
        _hasBits0 |= 64;
        defenceArmyType_ = value;
      }
    }
    /// <summary>Gets whether the "defenceArmyType" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefenceArmyType {
      get { return (_hasBits0 & 64) != 0; }
    }
    /// <summary>Clears the value of the "defenceArmyType" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefenceArmyType() {
      _hasBits0 &= ~64;
    }

    /// <summary>Field number for the "defenceArmyX" field.</summary>
    public const int DefenceArmyXFieldNumber = 9;
    private static readonly int DefenceArmyXDefaultValue = 0;

    private int defenceArmyX_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefenceArmyX {
      get { if ((_hasBits0 & 128) != 0) { return defenceArmyX_; } else { return DefenceArmyXDefaultValue; } }
      set {
        _hasBits0 |= 128;
        defenceArmyX_ = value;
      }
    }
    /// <summary>Gets whether the "defenceArmyX" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefenceArmyX {
      get { return (_hasBits0 & 128) != 0; }
    }
    /// <summary>Clears the value of the "defenceArmyX" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefenceArmyX() {
      _hasBits0 &= ~128;
    }

    /// <summary>Field number for the "defenceArmyY" field.</summary>
    public const int DefenceArmyYFieldNumber = 10;
    private static readonly int DefenceArmyYDefaultValue = 0;

    private int defenceArmyY_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefenceArmyY {
      get { if ((_hasBits0 & 256) != 0) { return defenceArmyY_; } else { return DefenceArmyYDefaultValue; } }
      set {
        _hasBits0 |= 256;
        defenceArmyY_ = value;
      }
    }
    /// <summary>Gets whether the "defenceArmyY" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefenceArmyY {
      get { return (_hasBits0 & 256) != 0; }
    }
    /// <summary>Clears the value of the "defenceArmyY" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefenceArmyY() {
      _hasBits0 &= ~256;
    }

    /// <summary>Field number for the "defenceArmyNumber" field.</summary>
    public const int DefenceArmyNumberFieldNumber = 11;
    private static readonly int DefenceArmyNumberDefaultValue = 0;

    private int defenceArmyNumber_;
    /// <summary>
    /// 数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefenceArmyNumber {
      get { if ((_hasBits0 & 512) != 0) { return defenceArmyNumber_; } else { return DefenceArmyNumberDefaultValue; } }
      set {
        _hasBits0 |= 512;
        defenceArmyNumber_ = value;
      }
    }
    /// <summary>Gets whether the "defenceArmyNumber" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefenceArmyNumber {
      get { return (_hasBits0 & 512) != 0; }
    }
    /// <summary>Clears the value of the "defenceArmyNumber" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefenceArmyNumber() {
      _hasBits0 &= ~512;
    }

    /// <summary>Field number for the "fight_ret" field.</summary>
    public const int FightRetFieldNumber = 12;
    private static readonly int FightRetDefaultValue = 0;

    private int fightRet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FightRet {
      // FightRet uses the highest bit in use, 1024. Another scalar field would take 2048 and would
      // also need handling in the copy constructor, Equals, GetHashCode, InternalWriteTo,
      // CalculateSize and both MergeFrom paths.
      get { if ((_hasBits0 & 1024) != 0) { return fightRet_; } else { return FightRetDefaultValue; } }
      set {
        _hasBits0 |= 1024;
        fightRet_ = value;
      }
    }
    /// <summary>Gets whether the "fight_ret" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFightRet {
      get { return (_hasBits0 & 1024) != 0; }
    }
    /// <summary>Clears the value of the "fight_ret" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearFightRet() {
      _hasBits0 &= ~1024;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<broadcast_fight_ret> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in CsharpsReflection's message list.
      // Index 7 must match that list, because ToString formats through the descriptor.
      get { return global::CsharpsReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public broadcast_fight_ret() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public broadcast_fight_ret(broadcast_fight_ret other) : this() {
      _hasBits0 = other._hasBits0;
      pos_ = other.pos_ != null ? other.pos_.Clone() : null;
      attackRoleUid_ = other.attackRoleUid_;
      attackArmyType_ = other.attackArmyType_;
      attackArmyX_ = other.attackArmyX_;
      attackArmyY_ = other.attackArmyY_;
      attackArmyNumber_ = other.attackArmyNumber_;
      defenceRoleUid_ = other.defenceRoleUid_;
      defenceArmyType_ = other.defenceArmyType_;
      defenceArmyX_ = other.defenceArmyX_;
      defenceArmyY_ = other.defenceArmyY_;
      defenceArmyNumber_ = other.defenceArmyNumber_;
      fightRet_ = other.fightRet_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public broadcast_fight_ret Clone() {
      // Gives a deep copy through the copy constructor above.
      return new broadcast_fight_ret(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An object of another type becomes null through as, and the typed overload returns false
      // for null.
      return Equals(other as broadcast_fight_ret);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(broadcast_fight_ret other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null positions as equal and otherwise defers to the nested
      // message's own Equals.
      if (!object.Equals(Pos, other.Pos)) return false;
      // Comparisons go through the getters, so an unset field and one set to 0 compare equal. For
      // example, a cleared AttackArmyX against AttackArmyX = 0 compares 0 with 0.
      if (AttackRoleUid != other.AttackRoleUid) return false;
      if (AttackArmyType != other.AttackArmyType) return false;
      if (AttackArmyX != other.AttackArmyX) return false;
      if (AttackArmyY != other.AttackArmyY) return false;
      if (AttackArmyNumber != other.AttackArmyNumber) return false;
      if (DefenceRoleUid != other.DefenceRoleUid) return false;
      if (DefenceArmyType != other.DefenceArmyType) return false;
      if (DefenceArmyX != other.DefenceArmyX) return false;
      if (DefenceArmyY != other.DefenceArmyY) return false;
      if (DefenceArmyNumber != other.DefenceArmyNumber) return false;
      if (FightRet != other.FightRet) return false;
      // Unknown fields count too, so two messages with the same known values but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present value. A field set to 0 adds 0.GetHashCode(), which
      // is 0 for int and long, so hashes agree with Equals treating unset and zero alike.
      int hash = 1;
      // XOR ignores order, and equal values cancel: AttackArmyX = 5 with AttackArmyY = 5
      // contributes 5 ^ 5 = 0, the same as leaving both unset.
      if (pos_ != null) hash ^= Pos.GetHashCode();
      if (HasAttackRoleUid) hash ^= AttackRoleUid.GetHashCode();
      if (HasAttackArmyType) hash ^= AttackArmyType.GetHashCode();
      if (HasAttackArmyX) hash ^= AttackArmyX.GetHashCode();
      if (HasAttackArmyY) hash ^= AttackArmyY.GetHashCode();
      if (HasAttackArmyNumber) hash ^= AttackArmyNumber.GetHashCode();
      if (HasDefenceRoleUid) hash ^= DefenceRoleUid.GetHashCode();
      if (HasDefenceArmyType) hash ^= DefenceArmyType.GetHashCode();
      if (HasDefenceArmyX) hash ^= DefenceArmyX.GetHashCode();
      if (HasDefenceArmyY) hash ^= DefenceArmyY.GetHashCode();
      if (HasDefenceArmyNumber) hash ^= DefenceArmyNumber.GetHashCode();
      if (HasFightRet) hash ^= FightRet.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns diagnostic JSON text built from the descriptor, which makes it useful in logs.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage drives InternalWriteTo below, so both output paths share one field order.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in ascending field number. Each tag is (field number << 3) | wire type, so
      // Pos as field 1 with length-delimited type 2 gives 8 + 2 = 10, and WriteMessage writes its
      // length before its body.
      if (pos_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Pos);
      }
      if (HasAttackRoleUid) {
        // Varint fields use wire type 0, so the tag is just the field number times 8: 2 × 8 = 16
        // here and 12 × 8 = 96 for FightRet.
        output.WriteRawTag(16);
        output.WriteInt64(AttackRoleUid);
      }
      if (HasAttackArmyType) {
        output.WriteRawTag(24);
        output.WriteInt32(AttackArmyType);
      }
      if (HasAttackArmyX) {
        output.WriteRawTag(32);
        output.WriteInt32(AttackArmyX);
      }
      if (HasAttackArmyY) {
        output.WriteRawTag(40);
        output.WriteInt32(AttackArmyY);
      }
      if (HasAttackArmyNumber) {
        output.WriteRawTag(48);
        output.WriteInt32(AttackArmyNumber);
      }
      if (HasDefenceRoleUid) {
        output.WriteRawTag(56);
        output.WriteInt64(DefenceRoleUid);
      }
      if (HasDefenceArmyType) {
        output.WriteRawTag(64);
        output.WriteInt32(DefenceArmyType);
      }
      if (HasDefenceArmyX) {
        output.WriteRawTag(72);
        output.WriteInt32(DefenceArmyX);
      }
      if (HasDefenceArmyY) {
        output.WriteRawTag(80);
        output.WriteInt32(DefenceArmyY);
      }
      if (HasDefenceArmyNumber) {
        output.WriteRawTag(88);
        output.WriteInt32(DefenceArmyNumber);
      }
      if (HasFightRet) {
        output.WriteRawTag(96);
        output.WriteInt32(FightRet);
      }
      if (_unknownFields != null) {
        // Unrecognised fields are appended after all known ones.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must add up to exactly the bytes InternalWriteTo writes. Every tag here is below 128 (the
      // largest is 96), so each fits in one varint byte, hence the leading 1 +.
      int size = 0;
      if (pos_ != null) {
        // ComputeMessageSize counts Pos's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pos);
      }
      if (HasAttackRoleUid) {
        // A varint's size depends on its value: 0 to 127 take one byte and 300 takes two, so
        // AttackRoleUid = 300 adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(AttackRoleUid);
      }
      if (HasAttackArmyType) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackArmyType);
      }
      if (HasAttackArmyX) {
        // A negative int32 is sign-extended to 64 bits on the wire and takes 10 bytes, so
        // AttackArmyX = -1 adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackArmyX);
      }
      if (HasAttackArmyY) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackArmyY);
      }
      if (HasAttackArmyNumber) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackArmyNumber);
      }
      if (HasDefenceRoleUid) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(DefenceRoleUid);
      }
      if (HasDefenceArmyType) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefenceArmyType);
      }
      if (HasDefenceArmyX) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefenceArmyX);
      }
      if (HasDefenceArmyY) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefenceArmyY);
      }
      if (HasDefenceArmyNumber) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefenceArmyNumber);
      }
      if (HasFightRet) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FightRet);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(broadcast_fight_ret other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Pos is merged field by field rather than replaced. An empty pos is created only when this
      // side has none, so this message does not end up holding the source's Pos instance.
      if (other.pos_ != null) {
        if (pos_ == null) {
          Pos = new global::MapInfo.pos();
        }
        Pos.MergeFrom(other.Pos);
      }
      // Only fields present in the source overwrite values here, and the setters turn on the
      // matching bits. A source with only FightRet set changes FightRet and nothing else.
      if (other.HasAttackRoleUid) {
        AttackRoleUid = other.AttackRoleUid;
      }
      if (other.HasAttackArmyType) {
        AttackArmyType = other.AttackArmyType;
      }
      if (other.HasAttackArmyX) {
        AttackArmyX = other.AttackArmyX;
      }
      if (other.HasAttackArmyY) {
        AttackArmyY = other.AttackArmyY;
      }
      if (other.HasAttackArmyNumber) {
        AttackArmyNumber = other.AttackArmyNumber;
      }
      if (other.HasDefenceRoleUid) {
        DefenceRoleUid = other.DefenceRoleUid;
      }
      if (other.HasDefenceArmyType) {
        DefenceArmyType = other.DefenceArmyType;
      }
      if (other.HasDefenceArmyX) {
        DefenceArmyX = other.DefenceArmyX;
      }
      if (other.HasDefenceArmyY) {
        DefenceArmyY = other.DefenceArmyY;
      }
      if (other.HasDefenceArmyNumber) {
        DefenceArmyNumber = other.DefenceArmyNumber;
      }
      if (other.HasFightRet) {
        FightRet = other.FightRet;
      }
      // Unknown data from both sides is combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes parsing into InternalMergeFrom. Values read are merged into the
      // current state, and the message is not reset first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag yields 0 once the input, or the current length limit, is used up, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed goes to _unknownFields instead of failing. That includes a known
            // field number arriving with another wire type, such as field 2 as length-delimited
            // (tag 18).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated Pos tag merges into the existing pos instead of replacing it.
            if (pos_ == null) {
              Pos = new global::MapInfo.pos();
            }
            input.ReadMessage(Pos);
            break;
          }
          case 16: {
            // Assigning through the setter turns on the presence bit. If the same scalar tag
            // appears twice, the last value read wins.
            AttackRoleUid = input.ReadInt64();
            break;
          }
          case 24: {
            AttackArmyType = input.ReadInt32();
            break;
          }
          case 32: {
            AttackArmyX = input.ReadInt32();
            break;
          }
          case 40: {
            AttackArmyY = input.ReadInt32();
            break;
          }
          case 48: {
            AttackArmyNumber = input.ReadInt32();
            break;
          }
          case 56: {
            DefenceRoleUid = input.ReadInt64();
            break;
          }
          case 64: {
            DefenceArmyType = input.ReadInt32();
            break;
          }
          case 72: {
            DefenceArmyX = input.ReadInt32();
            break;
          }
          case 80: {
            DefenceArmyY = input.ReadInt32();
            break;
          }
          case 88: {
            DefenceArmyNumber = input.ReadInt32();
            break;
          }
          case 96: {
            FightRet = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds two optional ulong fields with the same presence scheme as broadcast_fight_ret: bit 1
  /// for OwnerId and bit 2 for ArmyUid. Pos-style nested data is absent, so every copy here is by
  /// value.
  /// </summary>
  public sealed class get_march_path_req : pb::IMessage<get_march_path_req>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<get_march_path_req> _parser = new pb::MessageParser<get_march_path_req>(() => new get_march_path_req());
    private pb::UnknownFieldSet _unknownFields;
    private int _hasBits0;

    /// <summary>Field number for the "owner_id" field.</summary>
    public const int OwnerIdFieldNumber = 1;
    private static readonly ulong OwnerIdDefaultValue = 0UL;

    private ulong ownerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong OwnerId {
      // Returns 0UL while unset. Because the getter hides the stored value, ClearOwnerId has no
      // need to zero ownerId_.
      get { if ((_hasBits0 & 1) != 0) { return ownerId_; } else { return OwnerIdDefaultValue; } }
      set {
        _hasBits0 |= 1;
        ownerId_ = value;
      }
    }
    /// <summary>Gets whether the "owner_id" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasOwnerId {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "owner_id" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearOwnerId() {
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "army_uid" field.</summary>
    public const int ArmyUidFieldNumber = 2;
    private static readonly ulong ArmyUidDefaultValue = 0UL;

    private ulong armyUid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ArmyUid {
      get { if ((_hasBits0 & 2) != 0) { return armyUid_; } else { return ArmyUidDefaultValue; } }
      set {
        _hasBits0 |= 2;
        armyUid_ = value;
      }
    }
    /// <summary>Gets whether the "army_uid" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasArmyUid {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "army_uid" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearArmyUid() {
      _hasBits0 &= ~2;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<get_march_path_req> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 8 in CsharpsReflection's message list must stay matched to this type.
      get { return global::CsharpsReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public get_march_path_req() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public get_march_path_req(get_march_path_req other) : this() {
      // Both fields are value types, so copying them with the mask gives an independent copy; only
      // the unknown fields need cloning.
      _hasBits0 = other._hasBits0;
      ownerId_ = other.ownerId_;
      armyUid_ = other.armyUid_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public get_march_path_req Clone() {
      return new get_march_path_req(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as get_march_path_req);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(get_march_path_req other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // As above, an unset id and an id set to 0 compare equal, and both hash as 0.
      if (OwnerId != other.OwnerId) return false;
      if (ArmyUid != other.ArmyUid) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (HasOwnerId) hash ^= OwnerId.GetHashCode();
      if (HasArmyUid) hash ^= ArmyUid.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasOwnerId) {
        // Tag 8 is field 1 × 8 with the varint wire type, and 16 is field 2.
        output.WriteRawTag(8);
        // Written as a plain varint, so an id of 2^63 or more takes 10 bytes.
        output.WriteUInt64(OwnerId);
      }
      if (HasArmyUid) {
        output.WriteRawTag(16);
        output.WriteUInt64(ArmyUid);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HasOwnerId) {
        // For OwnerId = 1 this adds 1 + 1 = 2, so a message with both ids set to 1 is 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OwnerId);
      }
      if (HasArmyUid) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ArmyUid);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(get_march_path_req other) {
      if (other == null) {
        return;
      }
      if (other.HasOwnerId) {
        OwnerId = other.OwnerId;
      }
      if (other.HasArmyUid) {
        ArmyUid = other.ArmyUid;
      }
      // Unknown data from both sides is kept together.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 8 and 16 are preserved rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The last value wins if tag 8 repeats, and the setter marks the field present.
            OwnerId = input.ReadUInt64();
            break;
          }
          case 16: {
            ArmyUid = input.ReadUInt64();
            break;
          }
        }
      }
    }
  }

}
#endregion
