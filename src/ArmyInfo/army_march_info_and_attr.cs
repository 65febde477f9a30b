#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ArmyInfo {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class army_march_info : pb::IMessage<army_march_info>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty instance, which parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<army_march_info> _parser = new pb::MessageParser<army_march_info>(() => new army_march_info());
    /// <summary>
    /// Holds fields whose tags this class does not recognize; stays null until one is read, and is
    /// written back after the known fields so they survive a round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence mask: bit 1 start_pos, 2 destination_pos, 4 back_size, 8 path_total_size, 16
    /// path_start_index. The repeated path has no bit; it counts as present only when non-empty.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<army_march_info> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 is this message's position in the descriptor's message list, so reordering
      // messages there would make it point at another type.
      get { return global::ArmyInfo.ArmyInfoReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_march_info() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_march_info(army_march_info other) : this() {
      // Copying the mask keeps which fields are set, so the copy serializes the same fields as the
      // source.
      _hasBits0 = other._hasBits0;
      startPos_ = other.startPos_;
      destinationPos_ = other.destinationPos_;
      // The list is cloned rather than shared, so adding to the copy's path leaves the original
      // unchanged.
      path_ = other.path_.Clone();
      backSize_ = other.backSize_;
      pathTotalSize_ = other.pathTotalSize_;
      pathStartIndex_ = other.pathStartIndex_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_march_info Clone() {
      return new army_march_info(this);
    }

    /// <summary>Field number for the "start_pos" field.</summary>
    public const int StartPosFieldNumber = 1;
    private readonly static uint StartPosDefaultValue = 0;

    private uint startPos_;
    /// <summary>
    /// uint32 start_pos = 1;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint StartPos {
      // Reads through the mask: after ClearStartPos the old value stays in startPos_ but the
      // getter returns the default instead.
      get { if ((_hasBits0 & 1) != 0) { return startPos_; } else { return StartPosDefaultValue; } }
      set {
        // Setting any value, even 0, marks the field present, so it will be written.
        _hasBits0 |= 1;
        startPos_ = value;
      }
    }
    /// <summary>Gets whether the "start_pos" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasStartPos {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "start_pos" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearStartPos() {
      // Only the bit is cleared; HasStartPos becomes false and the field is omitted on write.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "destination_pos" field.</summary>
    public const int DestinationPosFieldNumber = 2;
    private readonly static uint DestinationPosDefaultValue = 0;

    private uint destinationPos_;
    /// <summary>
    /// uint32 destination_pos = 2;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationPos {
      get { if ((_hasBits0 & 2) != 0) { return destinationPos_; } else { return DestinationPosDefaultValue; } }
      set {
        _hasBits0 |= 2;
        destinationPos_ = value;
      }
    }
    /// <summary>Gets whether the "destination_pos" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasDestinationPos {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "destination_pos" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearDestinationPos() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "path" field.</summary>
    public const int PathFieldNumber = 3;
    /// <summary>
    /// Tag 24 is field 3 with varint wire type (3 &lt;&lt; 3 | 0), so each element is written with
    /// its own tag instead of as one packed block.
    /// </summary>
    private static readonly pb::FieldCodec<uint> _repeated_path_codec
        = pb::FieldCodec.ForUInt32(24);
    /// <summary>
    /// Readonly, so the list instance never changes; callers edit it in place through Path.
    /// </summary>
    private readonly pbc::RepeatedField<uint> path_ = new pbc::RepeatedField<uint>();
    /// <summary>
    /// repeated uint32 path = 3;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<uint> Path {
      get { return path_; }
    }

    /// <summary>Field number for the "back_size" field.</summary>
    public const int BackSizeFieldNumber = 4;
    private readonly static int BackSizeDefaultValue = 0;

    private int backSize_;
    /// <summary>
    /// int32 back_size = 4;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BackSize {
      // Returns 0 while bit 4 is clear, whatever backSize_ still holds.
      get { if ((_hasBits0 & 4) != 0) { return backSize_; } else { return BackSizeDefaultValue; } }
      set {
        _hasBits0 |= 4;
        backSize_ = value;
      }
    }
    /// <summary>Gets whether the "back_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasBackSize {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "back_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearBackSize() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "path_total_size" field.</summary>
    public const int PathTotalSizeFieldNumber = 5;
    private readonly static int PathTotalSizeDefaultValue = 0;

    private int pathTotalSize_;
    /// <summary>
    /// int32 path_total_size = 5;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PathTotalSize {
      // Returns 0 while bit 8 is clear.
      get { if ((_hasBits0 & 8) != 0) { return pathTotalSize_; } else { return PathTotalSizeDefaultValue; } }
      set {
        _hasBits0 |= 8;
        pathTotalSize_ = value;
      }
    }
    /// <summary>Gets whether the "path_total_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasPathTotalSize {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "path_total_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearPathTotalSize() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "path_start_index" field.</summary>
    public const int PathStartIndexFieldNumber = 6;
    private readonly static int PathStartIndexDefaultValue = 0;

    private int pathStartIndex_;
    /// <summary>
    /// int32 path_start_index = 6;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PathStartIndex {
      // Returns 0 while bit 16 is clear.
      get { if ((_hasBits0 & 16) != 0) { return pathStartIndex_; } else { return PathStartIndexDefaultValue; } }
      set {
        _hasBits0 |= 16;
        pathStartIndex_ = value;
      }
    }
    /// <summary>Gets whether the "path_start_index" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasPathStartIndex {
      get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "path_start_index" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearPathStartIndex() {
      _hasBits0 &= ~16;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as army_march_info);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(army_march_info other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getters, so a cleared field and a field explicitly set to 0 count as
      // equal, even though only the second is written.
      if (StartPos != other.StartPos) return false;
      if (DestinationPos != other.DestinationPos) return false;
      // Order-sensitive comparison, element by element: [1, 2] and [2, 1] differ.
      if(!path_.Equals(other.path_)) return false;
      if (BackSize != other.BackSize) return false;
      if (PathTotalSize != other.PathTotalSize) return false;
      if (PathStartIndex != other.PathStartIndex) return false;
      // Static object.Equals treats two null sets as equal; otherwise the unknown fields must
      // match too.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only set fields are mixed in, and since 0.GetHashCode() is 0, an unset field and one set
      // to 0 hash alike, which keeps this consistent with Equals.
      if (HasStartPos) hash ^= StartPos.GetHashCode();
      if (HasDestinationPos) hash ^= DestinationPos.GetHashCode();
      hash ^= path_.GetHashCode();
      if (HasBackSize) hash ^= BackSize.GetHashCode();
      if (HasPathTotalSize) hash ^= PathTotalSize.GetHashCode();
      if (HasPathStartIndex) hash ^= PathStartIndex.GetHashCode();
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
      // Hands off to the buffer-based path, which ends in InternalWriteTo.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasStartPos) {
        // 8 is field 1 with varint wire type (1 << 3 | 0); the later tags follow the same rule:
        // 16, 32, 40 and 48 for fields 2, 4, 5 and 6.
        output.WriteRawTag(8);
        output.WriteUInt32(StartPos);
      }
      if (HasDestinationPos) {
        output.WriteRawTag(16);
        output.WriteUInt32(DestinationPos);
      }
      // Writes nothing when path is empty; otherwise it writes one tag 24 plus a varint for each
      // element.
      path_.WriteTo(ref output, _repeated_path_codec);
      if (HasBackSize) {
        output.WriteRawTag(32);
        // A negative int32 is sign-extended to 64 bits on the wire, so -1 takes ten bytes.
        output.WriteInt32(BackSize);
      }
      if (HasPathTotalSize) {
        output.WriteRawTag(40);
        output.WriteInt32(PathTotalSize);
      }
      if (HasPathStartIndex) {
        output.WriteRawTag(48);
        output.WriteInt32(PathStartIndex);
      }
      if (_unknownFields != null) {
        // Unknown fields go after the known ones, in the order they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HasStartPos) {
        // The 1 is the tag byte, since every tag here is below 128 and fits in one varint byte.
        // Example: StartPos 300 needs two varint bytes, so this adds 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StartPos);
      }
      if (HasDestinationPos) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DestinationPos);
      }
      // For path [1, 200] this is (1+1) + (1+2) = 5 bytes, because each element carries its own
      // tag byte.
      size += path_.CalculateSize(_repeated_path_codec);
      if (HasBackSize) {
        // BackSize -1 adds 1 + 10 = 11 bytes because of sign extension.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BackSize);
      }
      if (HasPathTotalSize) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PathTotalSize);
      }
      if (HasPathStartIndex) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PathStartIndex);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(army_march_info other) {
      // A null source is ignored rather than raising an exception.
      if (other == null) {
        return;
      }
      // Only fields set in other overwrite; unset ones leave this instance's values and bits as
      // they were.
      if (other.HasStartPos) {
        StartPos = other.StartPos;
      }
      if (other.HasDestinationPos) {
        DestinationPos = other.DestinationPos;
      }
      // Path is appended, not replaced: [1, 2] merged with [3] gives [1, 2, 3].
      path_.Add(other.path_);
      if (other.HasBackSize) {
        BackSize = other.BackSize;
      }
      if (other.HasPathTotalSize) {
        PathTotalSize = other.PathTotalSize;
      }
      if (other.HasPathStartIndex) {
        PathStartIndex = other.PathStartIndex;
      }
      // Unknown fields from both sides are combined into this instance's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current message limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags, including a known field number arriving with another wire type,
            // are kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Going through the setter sets bit 1; if the tag appears twice, the last value read
            // wins.
            StartPos = input.ReadUInt32();
            break;
          }
          case 16: {
            DestinationPos = input.ReadUInt32();
            break;
          }
          // 26 is field 3 as a length-delimited packed block and 24 is a single unpacked element.
          // Both forms are accepted and appended, so a stream mixing them yields all elements in
          // their order of arrival.
          case 26:
          case 24: {
            path_.AddEntriesFrom(ref input, _repeated_path_codec);
            break;
          }
          case 32: {
            // Assigning through the setter marks bit 4, so a value of 0 read here still counts as
            // present.
            BackSize = input.ReadInt32();
            break;
          }
          case 40: {
            PathTotalSize = input.ReadInt32();
            break;
          }
          case 48: {
            PathStartIndex = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class army_attr : pb::IMessage<army_attr>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty army_attr for parsing to fill.
    /// </summary>
    private static readonly pb::MessageParser<army_attr> _parser = new pb::MessageParser<army_attr>(() => new army_attr());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence mask: bit 1 army_id, 2 attr_id, 4 attr_val.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<army_attr> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 3 is this message's position in the descriptor's message list and must follow any
      // reordering there.
      get { return global::ArmyInfo.ArmyInfoReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_attr() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_attr(army_attr other) : this() {
      // Copies the mask and the three values; there is no list to clone here.
      _hasBits0 = other._hasBits0;
      armyId_ = other.armyId_;
      attrId_ = other.attrId_;
      attrVal_ = other.attrVal_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public army_attr Clone() {
      return new army_attr(this);
    }

    /// <summary>Field number for the "army_id" field.</summary>
    public const int ArmyIdFieldNumber = 1;
    private readonly static int ArmyIdDefaultValue = 0;

    private int armyId_;
    /// <summary>
    /// int32 army_id = 1;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ArmyId {
      // Returns 0 while bit 1 is clear, whatever armyId_ still holds.
      get { if ((_hasBits0 & 1) != 0) { return armyId_; } else { return ArmyIdDefaultValue; } }
      set {
        _hasBits0 |= 1;
        armyId_ = value;
      }
    }
    /// <summary>Gets whether the "army_id" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasArmyId {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "army_id" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearArmyId() {
      // Clears presence only; the stale value is hidden by the getter and skipped on write.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "attr_id" field.</summary>
    public const int AttrIdFieldNumber = 2;
    private readonly static int AttrIdDefaultValue = 0;

    private int attrId_;
    /// <summary>
    /// int32 attr_id = 2;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrId {
      get { if ((_hasBits0 & 2) != 0) { return attrId_; } else { return AttrIdDefaultValue; } }
      set {
        _hasBits0 |= 2;
        attrId_ = value;
      }
    }
    /// <summary>Gets whether the "attr_id" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttrId {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "attr_id" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttrId() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "attr_val" field.</summary>
    public const int AttrValFieldNumber = 3;
    private readonly static int AttrValDefaultValue = 0;

    private int attrVal_;
    /// <summary>
    /// int32 attr_val = 3;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrVal {
      get { if ((_hasBits0 & 4) != 0) { return attrVal_; } else { return AttrValDefaultValue; } }
      set {
        _hasBits0 |= 4;
        attrVal_ = value;
      }
    }
    /// <summary>Gets whether the "attr_val" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAttrVal {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "attr_val" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearAttrVal() {
      _hasBits0 &= ~4;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as army_attr);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(army_attr other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compared through the getters, so an unset field and an explicit 0 compare equal.
      if (ArmyId != other.ArmyId) return false;
      if (AttrId != other.AttrId) return false;
      if (AttrVal != other.AttrVal) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Unset fields are skipped, and set zeros add nothing because 0.GetHashCode() is 0, matching
      // Equals.
      if (HasArmyId) hash ^= ArmyId.GetHashCode();
      if (HasAttrId) hash ^= AttrId.GetHashCode();
      if (HasAttrVal) hash ^= AttrVal.GetHashCode();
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
      if (HasArmyId) {
        // Tags 8, 16 and 24 are fields 1 to 3 with varint wire type.
        output.WriteRawTag(8);
        output.WriteInt32(ArmyId);
      }
      if (HasAttrId) {
        output.WriteRawTag(16);
        output.WriteInt32(AttrId);
      }
      if (HasAttrVal) {
        output.WriteRawTag(24);
        // Negative values are sign-extended, so they take ten bytes.
        output.WriteInt32(AttrVal);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HasArmyId) {
        // Example: ArmyId 5 adds 1 + 1 = 2 bytes; ArmyId -5 adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ArmyId);
      }
      if (HasAttrId) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttrId);
      }
      if (HasAttrVal) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttrVal);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(army_attr other) {
      if (other == null) {
        return;
      }
      // Only fields present in other overwrite this instance, and setting them also sets their
      // bits here.
      if (other.HasArmyId) {
        ArmyId = other.ArmyId;
      }
      if (other.HasAttrId) {
        AttrId = other.AttrId;
      }
      if (other.HasAttrVal) {
        AttrVal = other.AttrVal;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the message.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are kept so that WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The setter marks bit 1; a repeated tag overwrites the earlier value.
            ArmyId = input.ReadInt32();
            break;
          }
          case 16: {
            AttrId = input.ReadInt32();
            break;
          }
          case 24: {
            // Any wire type other than varint for field 3 gives a different tag and falls to the
            // default branch.
            AttrVal = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
  #endregion


}

#endregion Designer generated code
