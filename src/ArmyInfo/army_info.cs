/*
 * Holds army_info, a protocol buffers message for one army: its ids, map position, state, timing,
 * march data, owner display details and two repeated lists, along with conversion to and from the
 * binary wire format. Scalar fields record presence in the bit mask _hasBits0, the two strings by
 * a non-null backing field, and the two nested messages by a non-null reference, so each getter
 * falls back to a default when its field is absent. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which route to InternalMergeFrom, a tag-dispatch loop that assigns
 * through the same property setters a caller would use. Output goes through WriteTo into
 * InternalWriteTo, and CalculateSize applies the same presence tests field by field to predict the
 * exact byte count that InternalWriteTo will emit.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ArmyInfo {

#region Messages
/// <summary>
/// Implements both IMessage and IBufferMessage, so the library can parse and write it through the
/// ref-struct ParseContext and WriteContext paths instead of going through stream wrappers.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class army_info : pb::IMessage<army_info>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser whose factory returns an empty army_info; parsing merges the input into that
  /// fresh instance, so every field not present in the bytes keeps its unset default.
  /// </summary>
  private static readonly pb::MessageParser<army_info> _parser = new pb::MessageParser<army_info>(() => new army_info());
  /// <summary>
  /// Stays null until InternalMergeFrom meets a tag it has no case for. The retained fields are
  /// written back out by InternalWriteTo and counted by CalculateSize, so bytes this class does not
  /// model survive a read-then-write round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// One presence bit per scalar field that is not a string, in field-number order: bit value 1 for
  /// cityUid up to 1048576 for type, which is 21 bits of the 32 available. currentPos, march,
  /// roleName, gename and the two lists take no bit.
  /// </summary>
  private int _hasBits0;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<army_info> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 picks this message's entry from the file descriptor's message list, so it depends on
    // where army_info sits among the messages of its schema.
    get { return global::ArmyInfo.ArmyInfoReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public army_info() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public army_info(army_info other) : this() {
    _hasBits0 = other._hasBits0;
    cityUid_ = other.cityUid_;
    armyUid_ = other.armyUid_;
    roleUid_ = other.roleUid_;
    // A null position stays null in the copy, which keeps the field absent rather than creating an
    // empty pos.
    currentPos_ = other.currentPos_ != null ? other.currentPos_.Clone() : null;
    state_ = other.state_;
    strength_ = other.strength_;
    generalCid_ = other.generalCid_;
    startTime_ = other.startTime_;
    arriveTime_ = other.arriveTime_;
    march_ = other.march_ != null ? other.march_.Clone() : null;
    drawFlag_ = other.drawFlag_;
    command_ = other.command_;
    mapColor_ = other.mapColor_;
    roleName_ = other.roleName_;
    funcId_ = other.funcId_;
    soldierNum_ = other.soldierNum_;
    targetUid_ = other.targetUid_;
    battleUid_ = other.battleUid_;
    roleHeadid_ = other.roleHeadid_;
    // Each list gets its own container, so adding to or removing from the copy's list does not
    // change the source's list.
    plotTime_ = other.plotTime_.Clone();
    usePlots_ = other.usePlots_.Clone();
    battleUserUid_ = other.battleUserUid_;
    guideGid_ = other.guideGid_;
    isNewPlayerProduct_ = other.isNewPlayerProduct_;
    quality_ = other.quality_;
    type_ = other.type_;
    gename_ = other.gename_;
    // Unknown fields are cloned too, so a copy writes the same unrecognized bytes as its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public army_info Clone() {
    return new army_info(this);
  }

  /// <summary>Field number for the "cityUid" field.</summary>
  public const int CityUidFieldNumber = 1;
  /// <summary>
  /// Each *DefaultValue constant is what the matching getter returns while the field's presence bit
  /// is clear.
  /// </summary>
  private readonly static ulong CityUidDefaultValue = 0UL;

  private ulong cityUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong CityUid {
    // Reads through the presence bit rather than the backing field. For example, after
    // ClearCityUid the old number may still sit in cityUid_, but the getter returns 0 because bit
    // 1 is clear.
    get { if ((_hasBits0 & 1) != 0) { return cityUid_; } else { return CityUidDefaultValue; } }
    set {
      // Setting always marks the field present, even for 0. So CityUid = 0 makes HasCityUid true,
      // and InternalWriteTo then emits tag 8 followed by a zero byte instead of omitting the
      // field.
      _hasBits0 |= 1;
      cityUid_ = value;
    }
  }
  /// <summary>Gets whether the "cityUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasCityUid {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "cityUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearCityUid() {
    // Clears only the presence bit. The stale value stays in cityUid_ but cannot be read back, and
    // the next set overwrites it.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "armyUid" field.</summary>
  public const int ArmyUidFieldNumber = 2;
  private readonly static ulong ArmyUidDefaultValue = 0UL;

  private ulong armyUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong ArmyUid {
    get { if ((_hasBits0 & 2) != 0) { return armyUid_; } else { return ArmyUidDefaultValue; } }
    set {
      _hasBits0 |= 2;
      armyUid_ = value;
    }
  }
  /// <summary>Gets whether the "armyUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasArmyUid {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "armyUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearArmyUid() {
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "roleUid" field.</summary>
  public const int RoleUidFieldNumber = 3;
  private readonly static ulong RoleUidDefaultValue = 0UL;

  private ulong roleUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong RoleUid {
    get { if ((_hasBits0 & 4) != 0) { return roleUid_; } else { return RoleUidDefaultValue; } }
    set {
      _hasBits0 |= 4;
      roleUid_ = value;
    }
  }
  /// <summary>Gets whether the "roleUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRoleUid {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "roleUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRoleUid() {
    _hasBits0 &= ~4;
  }

  /// <summary>Field number for the "currentPos" field.</summary>
  public const int CurrentPosFieldNumber = 4;
  /// <summary>
  /// Message-typed field with no presence bit: null means absent. The setter accepts null, and
  /// assigning null is how the field is unset.
  /// </summary>
  private global::MapInfo.pos currentPos_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::MapInfo.pos CurrentPos {
    get { return currentPos_; }
    set {
      currentPos_ = value;
    }
  }

  /// <summary>Field number for the "state" field.</summary>
  public const int StateFieldNumber = 5;
  /// <summary>
  /// State takes bit 8, the fourth bit, because currentPos (field 4) takes no bit and the numbering
  /// moves straight on to the next scalar.
  /// </summary>
  private readonly static int StateDefaultValue = 0;

  private int state_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int State {
    get { if ((_hasBits0 & 8) != 0) { return state_; } else { return StateDefaultValue; } }
    set {
      _hasBits0 |= 8;
      state_ = value;
    }
  }
  /// <summary>Gets whether the "state" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasState {
    get { return (_hasBits0 & 8) != 0; }
  }
  /// <summary>Clears the value of the "state" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearState() {
    _hasBits0 &= ~8;
  }

  /// <summary>Field number for the "strength" field.</summary>
  public const int StrengthFieldNumber = 6;
  private readonly static int StrengthDefaultValue = 0;

  private int strength_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Strength {
    get { if ((_hasBits0 & 16) != 0) { return strength_; } else { return StrengthDefaultValue; } }
    set {
      _hasBits0 |= 16;
      strength_ = value;
    }
  }
  /// <summary>Gets whether the "strength" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasStrength {
    get { return (_hasBits0 & 16) != 0; }
  }
  /// <summary>Clears the value of the "strength" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearStrength() {
    _hasBits0 &= ~16;
  }

  /// <summary>Field number for the "generalCid" field.</summary>
  public const int GeneralCidFieldNumber = 7;
  private readonly static int GeneralCidDefaultValue = 0;

  private int generalCid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GeneralCid {
    get { if ((_hasBits0 & 32) != 0) { return generalCid_; } else { return GeneralCidDefaultValue; } }
    set {
      _hasBits0 |= 32;
      generalCid_ = value;
    }
  }
  /// <summary>Gets whether the "generalCid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasGeneralCid {
    get { return (_hasBits0 & 32) != 0; }
  }
  /// <summary>Clears the value of the "generalCid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearGeneralCid() {
    _hasBits0 &= ~32;
  }

  /// <summary>Field number for the "startTime" field.</summary>
  public const int StartTimeFieldNumber = 8;
  /// <summary>
  /// The 64-bit time fields use int64 varints. A negative value would take 10 bytes on the wire, as
  /// ComputeInt64Size reflects in CalculateSize.
  /// </summary>
  private readonly static long StartTimeDefaultValue = 0L;

  private long startTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long StartTime {
    get { if ((_hasBits0 & 64) != 0) { return startTime_; } else { return StartTimeDefaultValue; } }
    set {
      _hasBits0 |= 64;
      startTime_ = value;
    }
  }
  /// <summary>Gets whether the "startTime" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasStartTime {
    get { return (_hasBits0 & 64) != 0; }
  }
  /// <summary>Clears the value of the "startTime" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearStartTime() {
    _hasBits0 &= ~64;
  }

  /// <summary>Field number for the "arriveTime" field.</summary>
  public const int ArriveTimeFieldNumber = 9;
  private readonly static long ArriveTimeDefaultValue = 0L;

  private long arriveTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long ArriveTime {
    get { if ((_hasBits0 & 128) != 0) { return arriveTime_; } else { return ArriveTimeDefaultValue; } }
    set {
      _hasBits0 |= 128;
      arriveTime_ = value;
    }
  }
  /// <summary>Gets whether the "arriveTime" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasArriveTime {
    get { return (_hasBits0 & 128) != 0; }
  }
  /// <summary>Clears the value of the "arriveTime" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearArriveTime() {
    _hasBits0 &= ~128;
  }

  /// <summary>Field number for the "march" field.</summary>
  public const int MarchFieldNumber = 10;
  /// <summary>
  /// Same null-means-absent rule as currentPos_. MergeFrom and InternalMergeFrom merge into an
  /// existing instance instead of replacing it.
  /// </summary>
  private global::ArmyInfo.army_march_info march_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ArmyInfo.army_march_info March {
    get { return march_; }
    set {
      march_ = value;
    }
  }

  /// <summary>Field number for the "drawFlag" field.</summary>
  public const int DrawFlagFieldNumber = 11;
  private readonly static int DrawFlagDefaultValue = 0;

  private int drawFlag_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DrawFlag {
    get { if ((_hasBits0 & 256) != 0) { return drawFlag_; } else { return DrawFlagDefaultValue; } }
    set {
      _hasBits0 |= 256;
      drawFlag_ = value;
    }
  }
  /// <summary>Gets whether the "drawFlag" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasDrawFlag {
    get { return (_hasBits0 & 256) != 0; }
  }
  /// <summary>Clears the value of the "drawFlag" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearDrawFlag() {
    _hasBits0 &= ~256;
  }

  /// <summary>Field number for the "command" field.</summary>
  public const int CommandFieldNumber = 12;
  private readonly static int CommandDefaultValue = 0;

  private int command_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Command {
    get { if ((_hasBits0 & 512) != 0) { return command_; } else { return CommandDefaultValue; } }
    set {
      _hasBits0 |= 512;
      command_ = value;
    }
  }
  /// <summary>Gets whether the "command" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasCommand {
    get { return (_hasBits0 & 512) != 0; }
  }
  /// <summary>Clears the value of the "command" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearCommand() {
    _hasBits0 &= ~512;
  }

  /// <summary>Field number for the "mapColor" field.</summary>
  public const int MapColorFieldNumber = 13;
  private readonly static int MapColorDefaultValue = 0;

  private int mapColor_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MapColor {
    get { if ((_hasBits0 & 1024) != 0) { return mapColor_; } else { return MapColorDefaultValue; } }
    set {
      _hasBits0 |= 1024;
      mapColor_ = value;
    }
  }
  /// <summary>Gets whether the "mapColor" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasMapColor {
    get { return (_hasBits0 & 1024) != 0; }
  }
  /// <summary>Clears the value of the "mapColor" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearMapColor() {
    _hasBits0 &= ~1024;
  }

  /// <summary>Field number for the "roleName" field.</summary>
  public const int RoleNameFieldNumber = 14;
  /// <summary>
  /// String presence is tracked by roleName_ being non-null. This empty default is only what the
  /// getter returns while the field is absent.
  /// </summary>
  private readonly static string RoleNameDefaultValue = "";

  private string roleName_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string RoleName {
    get { return roleName_ ?? RoleNameDefaultValue; }
    set {
      // CheckNotNull throws ArgumentNullException when given null, so a string field cannot be
      // unset by assigning null. ClearRoleName is the way to unset it. An empty string assigned
      // here counts as present and is serialized.
      roleName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "roleName" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRoleName {
    // Presence comes from the reference, not from _hasBits0, so an empty but assigned string still
    // reports true.
    get { return roleName_ != null; }
  }
  /// <summary>Clears the value of the "roleName" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRoleName() {
    roleName_ = null;
  }

  /// <summary>Field number for the "funcId" field.</summary>
  public const int FuncIdFieldNumber = 15;
  private readonly static int FuncIdDefaultValue = 0;

  private int funcId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FuncId {
    get { if ((_hasBits0 & 2048) != 0) { return funcId_; } else { return FuncIdDefaultValue; } }
    set {
      _hasBits0 |= 2048;
      funcId_ = value;
    }
  }
  /// <summary>Gets whether the "funcId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasFuncId {
    get { return (_hasBits0 & 2048) != 0; }
  }
  /// <summary>Clears the value of the "funcId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearFuncId() {
    _hasBits0 &= ~2048;
  }

  /// <summary>Field number for the "soldierNum" field.</summary>
  public const int SoldierNumFieldNumber = 16;
  private readonly static int SoldierNumDefaultValue = 0;

  private int soldierNum_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SoldierNum {
    get { if ((_hasBits0 & 4096) != 0) { return soldierNum_; } else { return SoldierNumDefaultValue; } }
    set {
      _hasBits0 |= 4096;
      soldierNum_ = value;
    }
  }
  /// <summary>Gets whether the "soldierNum" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasSoldierNum {
    get { return (_hasBits0 & 4096) != 0; }
  }
  /// <summary>Clears the value of the "soldierNum" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearSoldierNum() {
    _hasBits0 &= ~4096;
  }

  /// <summary>Field number for the "targetUid" field.</summary>
  public const int TargetUidFieldNumber = 17;
  private readonly static ulong TargetUidDefaultValue = 0UL;

  private ulong targetUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong TargetUid {
    get { if ((_hasBits0 & 8192) != 0) { return targetUid_; } else { return TargetUidDefaultValue; } }
    set {
      _hasBits0 |= 8192;
      targetUid_ = value;
    }
  }
  /// <summary>Gets whether the "targetUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasTargetUid {
    get { return (_hasBits0 & 8192) != 0; }
  }
  /// <summary>Clears the value of the "targetUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearTargetUid() {
    _hasBits0 &= ~8192;
  }

  /// <summary>Field number for the "battleUid" field.</summary>
  public const int BattleUidFieldNumber = 18;
  private readonly static ulong BattleUidDefaultValue = 0UL;

  private ulong battleUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong BattleUid {
    get { if ((_hasBits0 & 16384) != 0) { return battleUid_; } else { return BattleUidDefaultValue; } }
    set {
      _hasBits0 |= 16384;
      battleUid_ = value;
    }
  }
  /// <summary>Gets whether the "battleUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasBattleUid {
    get { return (_hasBits0 & 16384) != 0; }
  }
  /// <summary>Clears the value of the "battleUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearBattleUid() {
    _hasBits0 &= ~16384;
  }

  /// <summary>Field number for the "roleHeadid" field.</summary>
  public const int RoleHeadidFieldNumber = 19;
  private readonly static int RoleHeadidDefaultValue = 0;

  private int roleHeadid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoleHeadid {
    get { if ((_hasBits0 & 32768) != 0) { return roleHeadid_; } else { return RoleHeadidDefaultValue; } }
    set {
      _hasBits0 |= 32768;
      roleHeadid_ = value;
    }
  }
  /// <summary>Gets whether the "roleHeadid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRoleHeadid {
    get { return (_hasBits0 & 32768) != 0; }
  }
  /// <summary>Clears the value of the "roleHeadid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRoleHeadid() {
    _hasBits0 &= ~32768;
  }

  /// <summary>Field number for the "plotTime" field.</summary>
  public const int PlotTimeFieldNumber = 20;
  /// <summary>
  /// Codec for the repeated plot_end_time entries. Tag 162 is (20 &lt;&lt; 3) | 2: field 20 with
  /// the length-delimited wire type, one occurrence per element.
  /// </summary>
  private static readonly pb::FieldCodec<global::CityInfo.plot_end_time> _repeated_plotTime_codec
      = pb::FieldCodec.ForMessage(162, global::CityInfo.plot_end_time.Parser);
  /// <summary>
  /// Readonly and never null. Callers change the contents through PlotTime, but they cannot replace
  /// the list.
  /// </summary>
  private readonly pbc::RepeatedField<global::CityInfo.plot_end_time> plotTime_ = new pbc::RepeatedField<global::CityInfo.plot_end_time>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::CityInfo.plot_end_time> PlotTime {
    get { return plotTime_; }
  }

  /// <summary>Field number for the "usePlots" field.</summary>
  public const int UsePlotsFieldNumber = 21;
  /// <summary>
  /// Int32 codec built with tag 168, which is (21 &lt;&lt; 3) | 0, the varint wire type.
  /// RepeatedField.WriteTo chooses packed or unpacked output from this codec, and the parse loop
  /// accepts both forms.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_usePlots_codec
      = pb::FieldCodec.ForInt32(168);
  private readonly pbc::RepeatedField<int> usePlots_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> UsePlots {
    get { return usePlots_; }
  }

  /// <summary>Field number for the "battleUserUid" field.</summary>
  public const int BattleUserUidFieldNumber = 22;
  private readonly static ulong BattleUserUidDefaultValue = 0UL;

  private ulong battleUserUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong BattleUserUid {
    get { if ((_hasBits0 & 65536) != 0) { return battleUserUid_; } else { return BattleUserUidDefaultValue; } }
    set {
      _hasBits0 |= 65536;
      battleUserUid_ = value;
    }
  }
  /// <summary>Gets whether the "battleUserUid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasBattleUserUid {
    get { return (_hasBits0 & 65536) != 0; }
  }
  /// <summary>Clears the value of the "battleUserUid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearBattleUserUid() {
    _hasBits0 &= ~65536;
  }

  /// <summary>Field number for the "guideGid" field.</summary>
  public const int GuideGidFieldNumber = 23;
  /// <summary>
  /// Unsigned 32-bit field. It is written with WriteUInt32 and read with ReadUInt32, so values
  /// above int.MaxValue keep their meaning.
  /// </summary>
  private readonly static uint GuideGidDefaultValue = 0;

  private uint guideGid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint GuideGid {
    get { if ((_hasBits0 & 131072) != 0) { return guideGid_; } else { return GuideGidDefaultValue; } }
    set {
      _hasBits0 |= 131072;
      guideGid_ = value;
    }
  }
  /// <summary>Gets whether the "guideGid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasGuideGid {
    get { return (_hasBits0 & 131072) != 0; }
  }
  /// <summary>Clears the value of the "guideGid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearGuideGid() {
    _hasBits0 &= ~131072;
  }

  /// <summary>Field number for the "isNewPlayerProduct" field.</summary>
  public const int IsNewPlayerProductFieldNumber = 24;
  private readonly static bool IsNewPlayerProductDefaultValue = false;

  /// <summary>
  /// For a bool the presence bit matters: an explicit false is written (tag 192,1 then byte 0),
  /// while an unset field is omitted.
  /// </summary>
  private bool isNewPlayerProduct_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsNewPlayerProduct {
    get { if ((_hasBits0 & 262144) != 0) { return isNewPlayerProduct_; } else { return IsNewPlayerProductDefaultValue; } }
    set {
      _hasBits0 |= 262144;
      isNewPlayerProduct_ = value;
    }
  }
  /// <summary>Gets whether the "isNewPlayerProduct" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasIsNewPlayerProduct {
    get { return (_hasBits0 & 262144) != 0; }
  }
  /// <summary>Clears the value of the "isNewPlayerProduct" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearIsNewPlayerProduct() {
    _hasBits0 &= ~262144;
  }

  /// <summary>Field number for the "quality" field.</summary>
  public const int QualityFieldNumber = 25;
  private readonly static int QualityDefaultValue = 0;

  private int quality_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Quality {
    get { if ((_hasBits0 & 524288) != 0) { return quality_; } else { return QualityDefaultValue; } }
    set {
      _hasBits0 |= 524288;
      quality_ = value;
    }
  }
  /// <summary>Gets whether the "quality" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasQuality {
    get { return (_hasBits0 & 524288) != 0; }
  }
  /// <summary>Clears the value of the "quality" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearQuality() {
    _hasBits0 &= ~524288;
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 26;
  private readonly static int TypeDefaultValue = 0;

  private int type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Type {
    get { if ((_hasBits0 & 1048576) != 0) { return type_; } else { return TypeDefaultValue; } }
    set {
      _hasBits0 |= 1048576;
      type_ = value;
    }
  }
  /// <summary>Gets whether the "type" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasType {
    get { return (_hasBits0 & 1048576) != 0; }
  }
  /// <summary>Clears the value of the "type" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearType() {
    _hasBits0 &= ~1048576;
  }

  /// <summary>Field number for the "gename" field.</summary>
  public const int GenameFieldNumber = 27;
  private readonly static string GenameDefaultValue = "";

  private string gename_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Gename {
    // Same null-backed presence as RoleName. It reads as an empty string until it is set.
    get { return gename_ ?? GenameDefaultValue; }
    set {
      gename_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "gename" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasGename {
    get { return gename_ != null; }
  }
  /// <summary>Clears the value of the "gename" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearGename() {
    gename_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as army_info);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(army_info other) {
    // Null is never equal. A reference to the same instance is equal without any field checks.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Scalars are compared through their getters, which return the default for an absent field, so
    // an absent field and one explicitly set to its default compare the same here.
    if (CityUid != other.CityUid) return false;
    if (ArmyUid != other.ArmyUid) return false;
    if (RoleUid != other.RoleUid) return false;
    // object.Equals treats two nulls as equal and one null against one instance as unequal, then
    // defers to pos's own Equals.
    if (!object.Equals(CurrentPos, other.CurrentPos)) return false;
    if (State != other.State) return false;
    if (Strength != other.Strength) return false;
    if (GeneralCid != other.GeneralCid) return false;
    if (StartTime != other.StartTime) return false;
    if (ArriveTime != other.ArriveTime) return false;
    if (!object.Equals(March, other.March)) return false;
    if (DrawFlag != other.DrawFlag) return false;
    if (Command != other.Command) return false;
    if (MapColor != other.MapColor) return false;
    // String comparison with != is ordinal value equality, and both getters turn an absent value
    // into an empty string first.
    if (RoleName != other.RoleName) return false;
    if (FuncId != other.FuncId) return false;
    if (SoldierNum != other.SoldierNum) return false;
    if (TargetUid != other.TargetUid) return false;
    if (BattleUid != other.BattleUid) return false;
    if (RoleHeadid != other.RoleHeadid) return false;
    // The lists compare element by element in order, so the same entries in a different order are
    // not equal.
    if(!plotTime_.Equals(other.plotTime_)) return false;
    if(!usePlots_.Equals(other.usePlots_)) return false;
    if (BattleUserUid != other.BattleUserUid) return false;
    if (GuideGid != other.GuideGid) return false;
    if (IsNewPlayerProduct != other.IsNewPlayerProduct) return false;
    if (Quality != other.Quality) return false;
    if (Type != other.Type) return false;
    if (Gename != other.Gename) return false;
    // Unknown fields take part in equality, so two messages that differ only in fields this class
    // does not model are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR of per-field hashes, starting at 1. Only present fields contribute, so an unset field
    // adds nothing to the hash.
    int hash = 1;
    if (HasCityUid) hash ^= CityUid.GetHashCode();
    if (HasArmyUid) hash ^= ArmyUid.GetHashCode();
    if (HasRoleUid) hash ^= RoleUid.GetHashCode();
    // Message fields are tested by reference, matching their null-means-absent rule.
    if (currentPos_ != null) hash ^= CurrentPos.GetHashCode();
    if (HasState) hash ^= State.GetHashCode();
    if (HasStrength) hash ^= Strength.GetHashCode();
    if (HasGeneralCid) hash ^= GeneralCid.GetHashCode();
    if (HasStartTime) hash ^= StartTime.GetHashCode();
    if (HasArriveTime) hash ^= ArriveTime.GetHashCode();
    if (march_ != null) hash ^= March.GetHashCode();
    if (HasDrawFlag) hash ^= DrawFlag.GetHashCode();
    if (HasCommand) hash ^= Command.GetHashCode();
    if (HasMapColor) hash ^= MapColor.GetHashCode();
    if (HasRoleName) hash ^= RoleName.GetHashCode();
    if (HasFuncId) hash ^= FuncId.GetHashCode();
    if (HasSoldierNum) hash ^= SoldierNum.GetHashCode();
    if (HasTargetUid) hash ^= TargetUid.GetHashCode();
    if (HasBattleUid) hash ^= BattleUid.GetHashCode();
    if (HasRoleHeadid) hash ^= RoleHeadid.GetHashCode();
    // The lists always contribute, even when empty, through RepeatedField.GetHashCode.
    hash ^= plotTime_.GetHashCode();
    hash ^= usePlots_.GetHashCode();
    if (HasBattleUserUid) hash ^= BattleUserUid.GetHashCode();
    if (HasGuideGid) hash ^= GuideGid.GetHashCode();
    if (HasIsNewPlayerProduct) hash ^= IsNewPlayerProduct.GetHashCode();
    if (HasQuality) hash ^= Quality.GetHashCode();
    if (HasType) hash ^= Type.GetHashCode();
    if (HasGename) hash ^= Gename.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Returns the JSON diagnostic form from the library formatter. It is meant for logs and
    // debugging, not as a serialization to parse back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo, so that method holds the actual
    // field-by-field encoding.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (HasCityUid) {
      // Each raw tag is (field number << 3) | wire type. Here 8 is field 1 with wire type 0, a
      // varint.
      output.WriteRawTag(8);
      output.WriteUInt64(CityUid);
    }
    if (HasArmyUid) {
      output.WriteRawTag(16);
      output.WriteUInt64(ArmyUid);
    }
    if (HasRoleUid) {
      output.WriteRawTag(24);
      output.WriteUInt64(RoleUid);
    }
    if (currentPos_ != null) {
      // Tag 34 is (4 << 3) | 2, length-delimited. WriteMessage writes the nested size first, then
      // the pos bytes.
      output.WriteRawTag(34);
      output.WriteMessage(CurrentPos);
    }
    if (HasState) {
      output.WriteRawTag(40);
      output.WriteInt32(State);
    }
    if (HasStrength) {
      output.WriteRawTag(48);
      output.WriteInt32(Strength);
    }
    if (HasGeneralCid) {
      output.WriteRawTag(56);
      output.WriteInt32(GeneralCid);
    }
    if (HasStartTime) {
      output.WriteRawTag(64);
      output.WriteInt64(StartTime);
    }
    if (HasArriveTime) {
      output.WriteRawTag(72);
      output.WriteInt64(ArriveTime);
    }
    if (march_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(March);
    }
    if (HasDrawFlag) {
      output.WriteRawTag(88);
      output.WriteInt32(DrawFlag);
    }
    if (HasCommand) {
      output.WriteRawTag(96);
      output.WriteInt32(Command);
    }
    if (HasMapColor) {
      output.WriteRawTag(104);
      output.WriteInt32(MapColor);
    }
    if (HasRoleName) {
      output.WriteRawTag(114);
      output.WriteString(RoleName);
    }
    if (HasFuncId) {
      output.WriteRawTag(120);
      output.WriteInt32(FuncId);
    }
    if (HasSoldierNum) {
      // From field 16 on, the tag no longer fits in one byte: (16 << 3) | 0 = 128, whose varint
      // form is the two bytes 128, 1.
      output.WriteRawTag(128, 1);
      output.WriteInt32(SoldierNum);
    }
    if (HasTargetUid) {
      output.WriteRawTag(136, 1);
      output.WriteUInt64(TargetUid);
    }
    if (HasBattleUid) {
      output.WriteRawTag(144, 1);
      output.WriteUInt64(BattleUid);
    }
    if (HasRoleHeadid) {
      output.WriteRawTag(152, 1);
      output.WriteInt32(RoleHeadid);
    }
    // Repeated fields go through their codecs. An empty list writes nothing, and the lists are
    // written in field order between roleHeadid and battleUserUid.
    plotTime_.WriteTo(ref output, _repeated_plotTime_codec);
    usePlots_.WriteTo(ref output, _repeated_usePlots_codec);
    if (HasBattleUserUid) {
      output.WriteRawTag(176, 1);
      output.WriteUInt64(BattleUserUid);
    }
    if (HasGuideGid) {
      output.WriteRawTag(184, 1);
      output.WriteUInt32(GuideGid);
    }
    if (HasIsNewPlayerProduct) {
      output.WriteRawTag(192, 1);
      // Tag 192,1 is (24 << 3) | 0. The bool is written as a one-byte varint, 0 or 1.
      output.WriteBool(IsNewPlayerProduct);
    }
    if (HasQuality) {
      output.WriteRawTag(200, 1);
      output.WriteInt32(Quality);
    }
    if (HasType) {
      output.WriteRawTag(208, 1);
      output.WriteInt32(Type);
    }
    if (HasGename) {
      // Tag 218,1 is (27 << 3) | 2 = 218, a length-delimited string. WriteString writes the UTF-8
      // byte length and then the bytes.
      output.WriteRawTag(218, 1);
      output.WriteString(Gename);
    }
    // Retained unknown fields go last, after every known field, so their order relative to known
    // fields is not kept.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Has to produce exactly the number of bytes InternalWriteTo writes, because a parent message
    // uses it as the length prefix. Any condition added to one method needs the same condition in
    // the other.
    int size = 0;
    if (HasCityUid) {
      // One tag byte plus the varint length of the value. For example, CityUid = 300 encodes as
      // the bytes 0xAC 0x02, so this adds 1 + 2 = 3.
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CityUid);
    }
    if (HasArmyUid) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ArmyUid);
    }
    if (HasRoleUid) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RoleUid);
    }
    if (currentPos_ != null) {
      // ComputeMessageSize counts both the nested length prefix and the pos body, matching what
      // WriteMessage emits.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentPos);
    }
    if (HasState) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
    }
    if (HasStrength) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Strength);
    }
    if (HasGeneralCid) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GeneralCid);
    }
    if (HasStartTime) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
    }
    if (HasArriveTime) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ArriveTime);
    }
    if (march_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(March);
    }
    if (HasDrawFlag) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DrawFlag);
    }
    if (HasCommand) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Command);
    }
    if (HasMapColor) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapColor);
    }
    if (HasRoleName) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RoleName);
    }
    if (HasFuncId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FuncId);
    }
    if (HasSoldierNum) {
      // Fields 16 and up add 2 for their two-byte tags, matching the two bytes passed to
      // WriteRawTag in InternalWriteTo.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(SoldierNum);
    }
    if (HasTargetUid) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(TargetUid);
    }
    if (HasBattleUid) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(BattleUid);
    }
    if (HasRoleHeadid) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(RoleHeadid);
    }
    // Each codec sums its own tag and value sizes. An empty list adds 0.
    size += plotTime_.CalculateSize(_repeated_plotTime_codec);
    size += usePlots_.CalculateSize(_repeated_usePlots_codec);
    if (HasBattleUserUid) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(BattleUserUid);
    }
    if (HasGuideGid) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(GuideGid);
    }
    if (HasIsNewPlayerProduct) {
      // Two tag bytes plus one byte for the bool value.
      size += 2 + 1;
    }
    if (HasQuality) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Quality);
    }
    if (HasType) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Type);
    }
    if (HasGename) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Gename);
    }
    if (_unknownFields != null) {
      // Counts the retained unknown bytes, which InternalWriteTo also writes.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(army_info other) {
    // A null source is a no-op, not an error.
    if (other == null) {
      return;
    }
    if (other.HasCityUid) {
      CityUid = other.CityUid;
    }
    if (other.HasArmyUid) {
      ArmyUid = other.ArmyUid;
    }
    if (other.HasRoleUid) {
      RoleUid = other.RoleUid;
    }
    // A present nested position merges into ours field by field. An empty pos is created first
    // only when we have none, so our existing pos fields that other lacks are kept.
    if (other.currentPos_ != null) {
      if (currentPos_ == null) {
        CurrentPos = new global::MapInfo.pos();
      }
      CurrentPos.MergeFrom(other.CurrentPos);
    }
    if (other.HasState) {
      State = other.State;
    }
    if (other.HasStrength) {
      Strength = other.Strength;
    }
    if (other.HasGeneralCid) {
      GeneralCid = other.GeneralCid;
    }
    if (other.HasStartTime) {
      StartTime = other.StartTime;
    }
    if (other.HasArriveTime) {
      ArriveTime = other.ArriveTime;
    }
    if (other.march_ != null) {
      if (march_ == null) {
        March = new global::ArmyInfo.army_march_info();
      }
      March.MergeFrom(other.March);
    }
    if (other.HasDrawFlag) {
      DrawFlag = other.DrawFlag;
    }
    if (other.HasCommand) {
      Command = other.Command;
    }
    if (other.HasMapColor) {
      MapColor = other.MapColor;
    }
    if (other.HasRoleName) {
      // Goes through the setter, so it marks the field present. other.RoleName is non-null here
      // because HasRoleName was checked first.
      RoleName = other.RoleName;
    }
    if (other.HasFuncId) {
      FuncId = other.FuncId;
    }
    if (other.HasSoldierNum) {
      SoldierNum = other.SoldierNum;
    }
    if (other.HasTargetUid) {
      TargetUid = other.TargetUid;
    }
    if (other.HasBattleUid) {
      BattleUid = other.BattleUid;
    }
    if (other.HasRoleHeadid) {
      RoleHeadid = other.RoleHeadid;
    }
    // Lists append rather than replace. Merging a message with two plotTime entries into one that
    // already holds three leaves five.
    plotTime_.Add(other.plotTime_);
    usePlots_.Add(other.usePlots_);
    if (other.HasBattleUserUid) {
      BattleUserUid = other.BattleUserUid;
    }
    if (other.HasGuideGid) {
      GuideGid = other.GuideGid;
    }
    if (other.HasIsNewPlayerProduct) {
      IsNewPlayerProduct = other.IsNewPlayerProduct;
    }
    if (other.HasQuality) {
      Quality = other.Quality;
    }
    if (other.HasType) {
      Type = other.Type;
    }
    if (other.HasGename) {
      Gename = other.Gename;
    }
    // Unknown fields from both sides are combined, with ours first, so none are lost in a merge.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage routes to InternalMergeFrom. Because this merges, fields already set on this
    // instance stay unless the input carries them.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 once the input or the current length-limited section is used up, which
    // ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag with no case, including a known field number with an unexpected wire type,
            // is kept in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            CityUid = input.ReadUInt64();
            break;
          }
          case 16: {
            ArmyUid = input.ReadUInt64();
            break;
          }
          case 24: {
            RoleUid = input.ReadUInt64();
            break;
          }
          case 34: {
            // A repeated occurrence of field 4 merges into the existing pos instead of replacing
            // it, matching the protobuf rule for singular message fields.
            if (currentPos_ == null) {
              CurrentPos = new global::MapInfo.pos();
            }
            input.ReadMessage(CurrentPos);
            break;
          }
          case 40: {
            State = input.ReadInt32();
            break;
          }
          case 48: {
            Strength = input.ReadInt32();
            break;
          }
          case 56: {
            GeneralCid = input.ReadInt32();
            break;
          }
          case 64: {
            StartTime = input.ReadInt64();
            break;
          }
          case 72: {
            ArriveTime = input.ReadInt64();
            break;
          }
          case 82: {
            if (march_ == null) {
              March = new global::ArmyInfo.army_march_info();
            }
            input.ReadMessage(March);
            break;
          }
          case 88: {
            DrawFlag = input.ReadInt32();
            break;
          }
          case 96: {
            Command = input.ReadInt32();
            break;
          }
          case 104: {
            MapColor = input.ReadInt32();
            break;
          }
          case 114: {
            // ReadString decodes the UTF-8 bytes, and the setter stores the result as present even
            // when it is empty.
            RoleName = input.ReadString();
            break;
          }
          case 120: {
            FuncId = input.ReadInt32();
            break;
          }
          // Tags here are the decoded varint values, so the two wire bytes 128, 1 arrive as the
          // single number 128, which is field 16, varint.
          case 128: {
            SoldierNum = input.ReadInt32();
            break;
          }
          case 136: {
            TargetUid = input.ReadUInt64();
            break;
          }
          case 144: {
            BattleUid = input.ReadUInt64();
            break;
          }
          case 152: {
            RoleHeadid = input.ReadInt32();
            break;
          }
          case 162: {
            // Each occurrence of tag 162 carries one length-delimited plot_end_time, which is
            // parsed and appended.
            plotTime_.AddEntriesFrom(ref input, _repeated_plotTime_codec);
            break;
          }
          // Both forms of field 21 are accepted: 168 is one unpacked varint per element, and 170
          // is (21 << 3) | 2, a packed block of varints. AddEntriesFrom handles either one and
          // appends.
          case 168:
          case 170: {
            usePlots_.AddEntriesFrom(ref input, _repeated_usePlots_codec);
            break;
          }
          case 176: {
            BattleUserUid = input.ReadUInt64();
            break;
          }
          case 184: {
            GuideGid = input.ReadUInt32();
            break;
          }
          case 192: {
            // ReadBool treats any non-zero varint as true.
            IsNewPlayerProduct = input.ReadBool();
            break;
          }
          case 200: {
            Quality = input.ReadInt32();
            break;
          }
          case 208: {
            Type = input.ReadInt32();
            break;
          }
          case 218: {
            // Field 27 is the highest field number here. Anything above it falls to the default
            // case and is kept as unknown.
            Gename = input.ReadString();
            break;
          }
        }
    }
  }

}

#endregion

}

#endregion
