/*
 * Defines two Google.Protobuf message classes for map data. battle_report holds two optional
 * strings. npc_city_ex holds two repeated lists of battle_report entries plus optional int and
 * string fields. Both classes track whether each field is set, so only set fields are serialized,
 * hashed and copied by MergeFrom, while unset fields read back as 0 or the empty string. Writing
 * goes through WriteTo and InternalWriteTo, with sizes from CalculateSize. Parsing goes through
 * MergeFrom(CodedInputStream) and InternalMergeFrom, which switch on wire tags and keep
 * unrecognized fields in _unknownFields so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace MapInfo {

#region Messages
/// <summary>
/// Message with two optional string fields, Name (field 1) and Num (field 2). A field counts as set
/// when its backing string is non-null; there is no bit flag for it.
/// </summary>
public sealed class battle_report : pb::IMessage<battle_report>
    , pb::IBufferMessage
{
    /// <summary>
    /// Shared parser whose factory makes an empty instance; parsing then fills that instance
    /// through InternalMergeFrom. npc_city_ex uses this parser for its nested entries.
    /// </summary>
    private static readonly pb::MessageParser<battle_report> _parser = new pb::MessageParser<battle_report>(() => new battle_report());
    /// <summary>
    /// Holds fields read with tags this class does not handle. It stays null until the first such
    /// field arrives and is written back after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<battle_report> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Looks the descriptor up by position, so it depends on this message sitting at index 4 in
        // MapInfoReflection's message list.
        get { return global::MapInfo.MapInfoReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public battle_report() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public battle_report(battle_report other) : this() {
      name_ = other.name_;
      num_ = other.num_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public battle_report Clone() {
      // Builds the copy through the copy constructor, so the result has the same field values and
      // the same set or unset state.
      return new battle_report(this);
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private readonly static string NameDefaultValue = "";

    private string name_;
    /// <summary>
    /// 玩家名字   
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      // Returns the empty string when unset, so this getter cannot tell unset from set-to-empty;
      // HasName makes that distinction.
      get { return name_ ?? NameDefaultValue; }
      set {
        // Null is rejected with an exception; to unset the field, call ClearName instead.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "name" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasName {
      get { return name_ != null; }
    }
    /// <summary>Clears the value of the "name" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearName() {
      // After clearing, the field is skipped by InternalWriteTo, CalculateSize, GetHashCode and
      // MergeFrom until it is set again.
      name_ = null;
    }

    /// <summary>Field number for the "num" field.</summary>
    public const int NumFieldNumber = 2;
    private readonly static string NumDefaultValue = "";

    private string num_;
    /// <summary>
    /// 玩家杀的人数   
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Num {
      get { return num_ ?? NumDefaultValue; }
      set {
        // Same rule as Name: null throws, and ClearNum is the way to unset.
        num_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "num" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasNum {
      get { return num_ != null; }
    }
    /// <summary>Clears the value of the "num" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearNum() {
      num_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an argument of any other type into null, which the typed overload
      // reports as not equal.
      return Equals(other as battle_report);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(battle_report other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getters, so an unset field and a field set to the empty string
      // compare equal here.
      if (Name != other.Name) return false;
      if (Num != other.Num) return false;
      // The static object.Equals counts two null sets as equal and otherwise defers to
      // UnknownFieldSet.Equals.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field and of any unknown fields. Unset fields
      // add nothing.
      int hash = 1;
      if (HasName) hash ^= Name.GetHashCode();
      if (HasNum) hash ^= Num.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text of the message, meant for logs and debugging rather than for exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through the IBufferMessage interface, so
      // all field writing happens there.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasName) {
        // A raw tag is the field number shifted left three bits plus the wire type. Field 1 with
        // wire type 2 (length-delimited) gives 1*8+2 = 10. WriteString then writes a length prefix
        // followed by the UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (HasNum) {
        // Field 2, length-delimited: 2*8+2 = 18.
        output.WriteRawTag(18);
        output.WriteString(Num);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones, so data this class does not handle is
        // passed through when the message is re-serialized.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HasName) {
        // The 1 is the one-byte tag. ComputeStringSize counts the length prefix plus the UTF-8
        // bytes: "abc" gives 1 + 3 = 4, so the whole field costs 5 bytes. This sum has to match
        // what InternalWriteTo writes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (HasNum) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Num);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(battle_report other) {
      // A null source is ignored and no exception is thrown.
      if (other == null) {
        return;
      }
      // Only fields set in other overwrite this instance; a field left unset in other keeps its
      // current value here.
      if (other.HasName) {
        Name = other.Name;
      }
      if (other.HasNum) {
        Num = other.Num;
      }
      // Combines both unknown field sets; the result stays null only when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls InternalMergeFrom, so parsing into an existing instance merges into
      // it rather than resetting it first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited message, and
      // that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below goes to the unknown fields. This includes a known field
            // number sent with another wire type, since that changes the tag value.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the field appears more than once in the input, each read replaces the earlier
            // one, so the last value wins.
            Name = input.ReadString();
            break;
          }
          case 18: {
            Num = input.ReadString();
            break;
          }
        }
      }
    }
  }

/// <summary>
/// Message with two repeated battle_report lists, KillerEnemy (field 1) and AttackCity (field 2),
/// and ten optional fields numbered 3 to 12. The four int fields record whether they are set in
/// _hasBits0; the six strings are set when non-null.
/// </summary>
public sealed class npc_city_ex : pb::IMessage<npc_city_ex>
    , pb::IBufferMessage
{
    private static readonly pb::MessageParser<npc_city_ex> _parser = new pb::MessageParser<npc_city_ex>(() => new npc_city_ex());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Bit 1 marks AttackTime, 2 UseTime, 4 DefendHeadId and 8 AttackHeadId. A backing int can
    /// still hold an old value while its bit is clear; the getters then return 0 instead.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<npc_city_ex> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Looks the descriptor up by position, so it depends on this message sitting at index 5 in
        // MapInfoReflection's message list.
        get { return global::MapInfo.MapInfoReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public npc_city_ex() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public npc_city_ex(npc_city_ex other) : this() {
      // Copying _hasBits0 together with the backing ints keeps which int fields are set.
      _hasBits0 = other._hasBits0;
      // The lists are cloned rather than shared, so adding or removing entries in the copy leaves
      // the source's lists unchanged.
      killerEnemy_ = other.killerEnemy_.Clone();
      attackCity_ = other.attackCity_.Clone();
      attackTime_ = other.attackTime_;
      useTime_ = other.useTime_;
      defendGuildName_ = other.defendGuildName_;
      defendBossName_ = other.defendBossName_;
      defendHeadId_ = other.defendHeadId_;
      attackGuildName_ = other.attackGuildName_;
      attackBossName_ = other.attackBossName_;
      attackHeadId_ = other.attackHeadId_;
      firstKillerName_ = other.firstKillerName_;
      firstAttackCityName_ = other.firstAttackCityName_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public npc_city_ex Clone() {
      return new npc_city_ex(this);
    }

    /// <summary>Field number for the "killerEnemy" field.</summary>
    public const int KillerEnemyFieldNumber = 1;
    /// <summary>
    /// Codec for field 1 with tag 1*8+2 = 10. Each list entry is written as its own tagged,
    /// length-prefixed battle_report and read back with battle_report.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::MapInfo.battle_report> _repeated_killerEnemy_codec
        = pb::FieldCodec.ForMessage(10, global::MapInfo.battle_report.Parser);
    /// <summary>
    /// Readonly and created with the instance, so the property never returns null. Callers change
    /// the list in place rather than assigning a new one.
    /// </summary>
    private readonly pbc::RepeatedField<global::MapInfo.battle_report> killerEnemy_ = new pbc::RepeatedField<global::MapInfo.battle_report>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MapInfo.battle_report> KillerEnemy {
      get { return killerEnemy_; }
    }

    /// <summary>Field number for the "attackCity" field.</summary>
    public const int AttackCityFieldNumber = 2;
    /// <summary>
    /// Codec for field 2 with tag 2*8+2 = 18; otherwise the same as the KillerEnemy codec.
    /// </summary>
    private static readonly pb::FieldCodec<global::MapInfo.battle_report> _repeated_attackCity_codec
        = pb::FieldCodec.ForMessage(18, global::MapInfo.battle_report.Parser);
    private readonly pbc::RepeatedField<global::MapInfo.battle_report> attackCity_ = new pbc::RepeatedField<global::MapInfo.battle_report>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::MapInfo.battle_report> AttackCity {
      get { return attackCity_; }
    }

    /// <summary>Field number for the "attackTime" field.</summary>
    public const int AttackTimeFieldNumber = 3;
    private readonly static int AttackTimeDefaultValue = 0;

    private int attackTime_;
    /// <summary>
    /// 国战开启时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackTime {
      // Checks bit 1. When the bit is clear, the default 0 is returned even if attackTime_ still
      // holds a value, for example after ClearAttackTime.
      get { if ((_hasBits0 & 1) != 0) { return attackTime_; } else { return AttackTimeDefaultValue; } }
      set {
        // Setting the value, even to 0, marks the field as set, so an explicit 0 is then written
        // to the output and counted in the hash.
        _hasBits0 |= 1;
        attackTime_ = value;
      }
    }
    /// <summary>Gets whether the "attackTime" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackTime {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "attackTime" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackTime() {
      // Clears only the bit and leaves attackTime_ untouched; the getter hides the leftover value.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "useTime" field.</summary>
    public const int UseTimeFieldNumber = 4;
    private readonly static int UseTimeDefaultValue = 0;

    private int useTime_;
    /// <summary>
    /// 占用城市时长
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UseTime {
      // Uses bit 2 of _hasBits0 in the same way AttackTime uses bit 1.
      get { if ((_hasBits0 & 2) != 0) { return useTime_; } else { return UseTimeDefaultValue; } }
      set {
        _hasBits0 |= 2;
        useTime_ = value;
      }
    }
    /// <summary>Gets whether the "useTime" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasUseTime {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "useTime" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearUseTime() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "defendGuildName" field.</summary>
    public const int DefendGuildNameFieldNumber = 5;
    private readonly static string DefendGuildNameDefaultValue = "";

    private string defendGuildName_;
    /// <summary>
    /// 城市上届占领者公会名
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefendGuildName {
      get { return defendGuildName_ ?? DefendGuildNameDefaultValue; }
      set {
        // Null throws here as in the other string setters; ClearDefendGuildName is the way to
        // unset.
        defendGuildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "defendGuildName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefendGuildName {
      get { return defendGuildName_ != null; }
    }
    /// <summary>Clears the value of the "defendGuildName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefendGuildName() {
      defendGuildName_ = null;
    }

    /// <summary>Field number for the "defendBossName" field.</summary>
    public const int DefendBossNameFieldNumber = 6;
    private readonly static string DefendBossNameDefaultValue = "";

    private string defendBossName_;
    /// <summary>
    /// 城市上届占领者公会会长名
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefendBossName {
      get { return defendBossName_ ?? DefendBossNameDefaultValue; }
      set {
        defendBossName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "defendBossName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefendBossName {
      get { return defendBossName_ != null; }
    }
    /// <summary>Clears the value of the "defendBossName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefendBossName() {
      defendBossName_ = null;
    }

    /// <summary>Field number for the "defendHeadId" field.</summary>
    public const int DefendHeadIdFieldNumber = 7;
    private readonly static int DefendHeadIdDefaultValue = 0;

    private int defendHeadId_;
    /// <summary>
    /// 城市上届占领者公会会长头像Id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefendHeadId {
      // Uses bit 4 of _hasBits0.
      get { if ((_hasBits0 & 4) != 0) { return defendHeadId_; } else { return DefendHeadIdDefaultValue; } }
      set {
        _hasBits0 |= 4;
        defendHeadId_ = value;
      }
    }
    /// <summary>Gets whether the "defendHeadId" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDefendHeadId {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "defendHeadId" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDefendHeadId() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "attackGuildName" field.</summary>
    public const int AttackGuildNameFieldNumber = 8;
    private readonly static string AttackGuildNameDefaultValue = "";

    private string attackGuildName_;
    /// <summary>
    /// 城市进攻方公会名
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AttackGuildName {
      get { return attackGuildName_ ?? AttackGuildNameDefaultValue; }
      set {
        attackGuildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "attackGuildName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackGuildName {
      get { return attackGuildName_ != null; }
    }
    /// <summary>Clears the value of the "attackGuildName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackGuildName() {
      attackGuildName_ = null;
    }

    /// <summary>Field number for the "attackBossName" field.</summary>
    public const int AttackBossNameFieldNumber = 9;
    private readonly static string AttackBossNameDefaultValue = "";

    private string attackBossName_;
    /// <summary>
    /// 城市进攻方公会会长名
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AttackBossName {
      get { return attackBossName_ ?? AttackBossNameDefaultValue; }
      set {
        attackBossName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "attackBossName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackBossName {
      get { return attackBossName_ != null; }
    }
    /// <summary>Clears the value of the "attackBossName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackBossName() {
      attackBossName_ = null;
    }

    /// <summary>Field number for the "attackHeadId" field.</summary>
    public const int AttackHeadIdFieldNumber = 10;
    private readonly static int AttackHeadIdDefaultValue = 0;

    private int attackHeadId_;
    /// <summary>
    /// 城市进攻方公会会长头像Id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackHeadId {
      // Uses bit 8 of _hasBits0, the last bit in use; a new int field would take bit 16.
      get { if ((_hasBits0 & 8) != 0) { return attackHeadId_; } else { return AttackHeadIdDefaultValue; } }
      set {
        _hasBits0 |= 8;
        attackHeadId_ = value;
      }
    }
    /// <summary>Gets whether the "attackHeadId" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttackHeadId {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "attackHeadId" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttackHeadId() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "firstKillerName" field.</summary>
    public const int FirstKillerNameFieldNumber = 11;
    private readonly static string FirstKillerNameDefaultValue = "";

    private string firstKillerName_;
    /// <summary>
    /// 城市第一个进入城市的玩家信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstKillerName {
      get { return firstKillerName_ ?? FirstKillerNameDefaultValue; }
      set {
        firstKillerName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "firstKillerName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFirstKillerName {
      get { return firstKillerName_ != null; }
    }
    /// <summary>Clears the value of the "firstKillerName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearFirstKillerName() {
      firstKillerName_ = null;
    }

    /// <summary>Field number for the "firstAttackCityName" field.</summary>
    public const int FirstAttackCityNameFieldNumber = 12;
    private readonly static string FirstAttackCityNameDefaultValue = "";

    private string firstAttackCityName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstAttackCityName {
      // Unset reads as the empty string; HasFirstAttackCityName tells the two apart.
      get { return firstAttackCityName_ ?? FirstAttackCityNameDefaultValue; }
      set {
        firstAttackCityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "firstAttackCityName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFirstAttackCityName {
      get { return firstAttackCityName_ != null; }
    }
    /// <summary>Clears the value of the "firstAttackCityName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearFirstAttackCityName() {
      firstAttackCityName_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any object that is not an npc_city_ex becomes null here and compares unequal.
      return Equals(other as npc_city_ex);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(npc_city_ex other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares counts and then entries position by position, so the same
      // reports in a different order are not equal.
      if(!killerEnemy_.Equals(other.killerEnemy_)) return false;
      if(!attackCity_.Equals(other.attackCity_)) return false;
      // Compares through the getters, so a cleared int and one set to 0 compare equal here.
      if (AttackTime != other.AttackTime) return false;
      if (UseTime != other.UseTime) return false;
      if (DefendGuildName != other.DefendGuildName) return false;
      if (DefendBossName != other.DefendBossName) return false;
      if (DefendHeadId != other.DefendHeadId) return false;
      if (AttackGuildName != other.AttackGuildName) return false;
      if (AttackBossName != other.AttackBossName) return false;
      if (AttackHeadId != other.AttackHeadId) return false;
      if (FirstKillerName != other.FirstKillerName) return false;
      if (FirstAttackCityName != other.FirstAttackCityName) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Both lists are always mixed into the hash, even when empty. The optional fields are mixed
      // in only when set.
      hash ^= killerEnemy_.GetHashCode();
      hash ^= attackCity_.GetHashCode();
      if (HasAttackTime) hash ^= AttackTime.GetHashCode();
      if (HasUseTime) hash ^= UseTime.GetHashCode();
      if (HasDefendGuildName) hash ^= DefendGuildName.GetHashCode();
      if (HasDefendBossName) hash ^= DefendBossName.GetHashCode();
      if (HasDefendHeadId) hash ^= DefendHeadId.GetHashCode();
      if (HasAttackGuildName) hash ^= AttackGuildName.GetHashCode();
      if (HasAttackBossName) hash ^= AttackBossName.GetHashCode();
      if (HasAttackHeadId) hash ^= AttackHeadId.GetHashCode();
      if (HasFirstKillerName) hash ^= FirstKillerName.GetHashCode();
      if (HasFirstAttackCityName) hash ^= FirstAttackCityName.GetHashCode();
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
      // Each list writes one tagged entry per element, and an empty list writes nothing. The lists
      // come first, so the output follows field number order.
      killerEnemy_.WriteTo(ref output, _repeated_killerEnemy_codec);
      attackCity_.WriteTo(ref output, _repeated_attackCity_codec);
      if (HasAttackTime) {
        // Field 3 with wire type 0 (varint): 3*8+0 = 24.
        output.WriteRawTag(24);
        // Written as a varint. A negative int is sign-extended to 64 bits and takes ten bytes.
        output.WriteInt32(AttackTime);
      }
      if (HasUseTime) {
        // Field 4, varint: 4*8 = 32.
        output.WriteRawTag(32);
        output.WriteInt32(UseTime);
      }
      if (HasDefendGuildName) {
        // Field 5, length-delimited: 5*8+2 = 42.
        output.WriteRawTag(42);
        output.WriteString(DefendGuildName);
      }
      if (HasDefendBossName) {
        output.WriteRawTag(50);
        output.WriteString(DefendBossName);
      }
      if (HasDefendHeadId) {
        // Field 7, varint: 7*8 = 56.
        output.WriteRawTag(56);
        output.WriteInt32(DefendHeadId);
      }
      if (HasAttackGuildName) {
        output.WriteRawTag(66);
        output.WriteString(AttackGuildName);
      }
      if (HasAttackBossName) {
        output.WriteRawTag(74);
        output.WriteString(AttackBossName);
      }
      if (HasAttackHeadId) {
        // Field 10, varint: 10*8 = 80. Field numbers up to 15 keep the tag to one byte, which the
        // 1 + ... terms in CalculateSize rely on.
        output.WriteRawTag(80);
        output.WriteInt32(AttackHeadId);
      }
      if (HasFirstKillerName) {
        // Field 11, length-delimited: 11*8+2 = 90.
        output.WriteRawTag(90);
        output.WriteString(FirstKillerName);
      }
      if (HasFirstAttackCityName) {
        // Field 12, length-delimited: 12*8+2 = 98.
        output.WriteRawTag(98);
        output.WriteString(FirstAttackCityName);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Covers one tag byte, a length prefix and the nested message size for every entry. An empty
      // list contributes 0.
      size += killerEnemy_.CalculateSize(_repeated_killerEnemy_codec);
      size += attackCity_.CalculateSize(_repeated_attackCity_codec);
      if (HasAttackTime) {
        // An AttackTime of 300 needs two varint bytes because it is at least 128, so this adds 1 +
        // 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackTime);
      }
      if (HasUseTime) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UseTime);
      }
      if (HasDefendGuildName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DefendGuildName);
      }
      if (HasDefendBossName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DefendBossName);
      }
      if (HasDefendHeadId) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefendHeadId);
      }
      if (HasAttackGuildName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttackGuildName);
      }
      if (HasAttackBossName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttackBossName);
      }
      if (HasAttackHeadId) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackHeadId);
      }
      if (HasFirstKillerName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirstKillerName);
      }
      if (HasFirstAttackCityName) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirstAttackCityName);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(npc_city_ex other) {
      if (other == null) {
        return;
      }
      // Lists are appended, not replaced. Merging a source with 3 KillerEnemy entries into a
      // message that has 2 leaves 5.
      killerEnemy_.Add(other.killerEnemy_);
      attackCity_.Add(other.attackCity_);
      // The scalar fields follow the same rule as in battle_report: only fields set in other
      // overwrite this instance.
      if (other.HasAttackTime) {
        AttackTime = other.AttackTime;
      }
      if (other.HasUseTime) {
        UseTime = other.UseTime;
      }
      if (other.HasDefendGuildName) {
        DefendGuildName = other.DefendGuildName;
      }
      if (other.HasDefendBossName) {
        DefendBossName = other.DefendBossName;
      }
      if (other.HasDefendHeadId) {
        DefendHeadId = other.DefendHeadId;
      }
      if (other.HasAttackGuildName) {
        AttackGuildName = other.AttackGuildName;
      }
      if (other.HasAttackBossName) {
        AttackBossName = other.AttackBossName;
      }
      if (other.HasAttackHeadId) {
        AttackHeadId = other.AttackHeadId;
      }
      if (other.HasFirstKillerName) {
        FirstKillerName = other.FirstKillerName;
      }
      if (other.HasFirstAttackCityName) {
        FirstAttackCityName = other.FirstAttackCityName;
      }
      // Unknown fields from both messages are combined, so nothing that was preserved in either is
      // lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tag by tag until ReadTag reports the end. Fields may arrive in any order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are stored here, so fields this class does not handle survive a
            // later WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // AddEntriesFrom parses one entry for each occurrence of tag 10 and appends it.
            // Entries can be spread through the input and still end up in one list in arrival
            // order.
            killerEnemy_.AddEntriesFrom(ref input, _repeated_killerEnemy_codec);
            break;
          }
          case 18: {
            attackCity_.AddEntriesFrom(ref input, _repeated_attackCity_codec);
            break;
          }
          case 24: {
            // Reads a varint and keeps its low 32 bits. The setter also marks bit 1, and the last
            // occurrence in the input wins.
            AttackTime = input.ReadInt32();
            break;
          }
          case 32: {
            UseTime = input.ReadInt32();
            break;
          }
          case 42: {
            DefendGuildName = input.ReadString();
            break;
          }
          case 50: {
            DefendBossName = input.ReadString();
            break;
          }
          case 56: {
            // Sets bit 4 along with the value, as the DefendHeadId setter does.
            DefendHeadId = input.ReadInt32();
            break;
          }
          case 66: {
            AttackGuildName = input.ReadString();
            break;
          }
          case 74: {
            AttackBossName = input.ReadString();
            break;
          }
          case 80: {
            // Sets bit 8 along with the value.
            AttackHeadId = input.ReadInt32();
            break;
          }
          case 90: {
            FirstKillerName = input.ReadString();
            break;
          }
          case 98: {
            // The last string field. A repeat of it in the input replaces the earlier value.
            FirstAttackCityName = input.ReadString();
            break;
          }
        }
      }
    }
  }

#endregion

}

#endregion Designer generated code
