/*
 * Holds one city record as a protobuf message with 24 fields: a pos sub-message, a name string,
 * three repeated message lists and nineteen optional scalar fields whose presence is tracked in a
 * single bit mask. Incoming bytes go through Parser or MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which sends each wire tag to a property setter or list and keeps unrecognised
 * tags in _unknownFields. Outgoing, CalculateSize and InternalWriteTo walk the same fields in the
 * same order with the same presence tests, so any change to one must be mirrored in the other. The
 * shared state every member reads is the mask _hasBits0, the null state of pos_ and name_, the
 * three lists and the unknown-field set.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace CityInfo
{
    /// <summary>
    /// Implements both the general message interface and the span-based buffer interface, so the
    /// library can serialise it either through a stream or directly through WriteContext and
    /// ParseContext.
    /// </summary>
    public sealed class city_info : pb::IMessage<city_info>, pb::IBufferMessage
    {
        /// <summary>
        /// One shared parser for the type, which creates a fresh empty instance through the lambda
        /// before merging input into it. Parsing therefore never reuses an existing message.
        /// </summary>
        private static readonly pb::MessageParser<city_info> _parser = new pb::MessageParser<city_info>(() => new city_info());
        /// <summary>
        /// Fields read from the wire whose tags this type does not handle. Null until the first
        /// such tag arrives, and kept so they are written back out unchanged and take part in
        /// equality.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        /// <summary>
        /// Presence mask for the nineteen optional scalar fields, one bit each from 1 (cityType) up
        /// to 262144 (cityGradeTime). pos, name and the lists do not use it. Nineteen of the int's
        /// 32 bits are taken, so the next optional scalar field would use 524288.
        /// </summary>
        private int _hasBits0;

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pb::MessageParser<city_info> Parser { get { return _parser; } }

        /// <summary>
        /// Index 2 selects an entry from the message-type list exposed by
        /// CityInfoReflection.Descriptor, so it depends on the order of types in that descriptor.
        /// Reflection, JSON formatting and ToString rely on it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pbr::MessageDescriptor Descriptor
        {
            get { return global::CityInfo.CityInfoReflection.Descriptor.MessageTypes[2]; }
        }

        /// <summary>
        /// Explicit interface version that forwards to the static Descriptor, so code holding an
        /// IMessage reaches the same descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        /// <summary>
        /// All scalar fields start at their type's zero with no presence bits set, name_ and pos_
        /// start null, and the three lists start empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public city_info()
        {
        }

        /// <summary>
        /// Copy constructor used by Clone. Chaining to this() first lets the list field
        /// initialisers run before they are replaced below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public city_info(city_info other) : this()
        {
            // The mask is copied as a whole, and every raw scalar is copied whether or not its bit
            // is set. Values left behind by a Clear call come along too, but they stay hidden
            // because the getters check the bit.
            _hasBits0 = other._hasBits0;
            // pos is cloned rather than shared, so later edits to the copy's Pos do not reach the
            // source. A null pos stays null, which keeps it absent.
            pos_ = other.pos_ != null ? other.pos_.Clone() : null;
            name_ = other.name_;
            // The readonly list field may be reassigned only here in a constructor. The copy gets
            // its own list instead of sharing the source's, so Add or Remove on one does not
            // affect the other.
            buildings_ = other.buildings_.Clone();
            cityType_ = other.cityType_;
            cityUID_ = other.cityUID_;
            lianshi_ = other.lianshi_;
            mucai_ = other.mucai_;
            shiliao_ = other.shiliao_;
            tiekuang_ = other.tiekuang_;
            renkou_ = other.renkou_;
            tongbi_ = other.tongbi_;
            peopleHearts_ = other.peopleHearts_;
            cityCid_ = other.cityCid_;
            generalCid_ = other.generalCid_;
            giveupEndTime_ = other.giveupEndTime_;
            plotCdTimes_ = other.plotCdTimes_.Clone();
            plotTimes_ = other.plotTimes_.Clone();
            protectEndTime_ = other.protectEndTime_;
            orderNum_ = other.orderNum_;
            visitNum_ = other.visitNum_;
            closeCityState_ = other.closeCityState_;
            avoidTotalTime_ = other.avoidTotalTime_;
            cityGrade_ = other.cityGrade_;
            cityGradeTime_ = other.cityGradeTime_;
            // The unknown-field set is cloned too, so fields from the wire that this type does not
            // recognise survive a Clone and are written out again.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Returns a new instance built by the copy constructor above, including the presence mask
        /// and unknown fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public city_info Clone()
        {
            return new city_info(this);
        }

        /// <summary>Field number for the "pos" field.</summary>
        public const int PosFieldNumber = 1;
        /// <summary>
        /// Presence of pos is shown by a non-null reference rather than a mask bit. Setting null
        /// removes it, and every serialising method checks pos_ != null.
        /// </summary>
        private global::MapInfo.pos pos_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::MapInfo.pos Pos
        {
            get { return pos_; }
            set { pos_ = value; }
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 2;
        /// <summary>
        /// Value the getter returns while name_ is null, so callers never see null from Name.
        /// </summary>
        private static readonly string NameDefaultValue = "";
        /// <summary>
        /// Null means absent. HasName and serialisation test the reference, not the text, so a name
        /// set to the empty string still counts as present and is written.
        /// </summary>
        private string name_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string Name
        {
            get { return name_ ?? NameDefaultValue; }
            // Null is rejected with an exception. To unset the field, call ClearName instead of
            // assigning null.
            set { name_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasName
        {
            get { return name_ != null; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearName()
        {
            // Clearing goes back to null, so HasName turns false and the getter falls back to
            // NameDefaultValue.
            name_ = null;
        }

        /// <summary>Field number for the "buildings" field.</summary>
        public const int BuildingsFieldNumber = 3;
        /// <summary>
        /// Codec for the buildings list. 26 is field 3 shifted left by three bits with wire type 2
        /// (length-delimited): 3*8+2 = 26. Each element is written with that tag and read back
        /// through building_info.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<global::CityInfo.building_info> _repeated_buildings_codec
            = pb::FieldCodec.ForMessage(26, global::CityInfo.building_info.Parser);
        /// <summary>
        /// The list object itself is never replaced outside the copy constructor. Callers change
        /// its contents through the Buildings getter, and an empty list writes nothing.
        /// </summary>
        private readonly pbc::RepeatedField<global::CityInfo.building_info> buildings_ = new pbc::RepeatedField<global::CityInfo.building_info>();
        [global::System.Diagnostics.DebuggerNonUserCode]
        public pbc::RepeatedField<global::CityInfo.building_info> Buildings
        {
            get { return buildings_; }
        }

        /// <summary>Field number for the "cityType" field.</summary>
        public const int CityTypeFieldNumber = 4;
        private static readonly int CityTypeDefaultValue = 0;
        private int cityType_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CityType
        {
            // Bit 1 (bit index 0) marks cityType as present. When it is clear the getter returns 0
            // even if cityType_ still holds an older value.
            get { if ((_hasBits0 & 1) != 0) { return cityType_; } else { return CityTypeDefaultValue; } }
            set
            {
                // Setting any value, 0 included, sets the presence bit, so an explicit 0 is
                // serialised while an unset field is not.
                _hasBits0 |= 1;
                cityType_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCityType
        {
            get { return (_hasBits0 & 1) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCityType()
        {
            // Only the presence bit is cleared. cityType_ keeps its old value, and the getter,
            // Equals, hashing and serialisation all ignore it until a setter runs again.
            _hasBits0 &= ~1;
        }

        /// <summary>Field number for the "cityUID" field.</summary>
        public const int CityUIDFieldNumber = 5;
        private static readonly ulong CityUIDDefaultValue = 0UL;
        private ulong cityUID_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public ulong CityUID
        {
            // Bit 2 belongs to cityUID. Each following optional scalar field uses the next power
            // of two in field-number order: 4, 8, 16 and so on.
            get { if ((_hasBits0 & 2) != 0) { return cityUID_; } else { return CityUIDDefaultValue; } }
            set
            {
                _hasBits0 |= 2;
                cityUID_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCityUID
        {
            get { return (_hasBits0 & 2) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCityUID()
        {
            _hasBits0 &= ~2;
        }

        /// <summary>Field number for the "lianshi" field.</summary>
        public const int LianshiFieldNumber = 6;
        private static readonly long LianshiDefaultValue = 0L;
        private long lianshi_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Lianshi
        {
            // lianshi uses bit 4. Like the other long fields, it is written as a plain varint, so
            // a negative value takes ten bytes on the wire.
            get { if ((_hasBits0 & 4) != 0) { return lianshi_; } else { return LianshiDefaultValue; } }
            set
            {
                _hasBits0 |= 4;
                lianshi_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasLianshi
        {
            get { return (_hasBits0 & 4) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearLianshi()
        {
            _hasBits0 &= ~4;
        }

        /// <summary>Field number for the "mucai" field.</summary>
        public const int MucaiFieldNumber = 7;
        private static readonly long MucaiDefaultValue = 0L;
        private long mucai_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Mucai
        {
            get { if ((_hasBits0 & 8) != 0) { return mucai_; } else { return MucaiDefaultValue; } }
            set
            {
                _hasBits0 |= 8;
                mucai_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasMucai
        {
            get { return (_hasBits0 & 8) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearMucai()
        {
            _hasBits0 &= ~8;
        }

        /// <summary>Field number for the "shiliao" field.</summary>
        public const int ShiliaoFieldNumber = 8;
        private static readonly long ShiliaoDefaultValue = 0L;
        private long shiliao_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Shiliao
        {
            get { if ((_hasBits0 & 16) != 0) { return shiliao_; } else { return ShiliaoDefaultValue; } }
            set
            {
                _hasBits0 |= 16;
                shiliao_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasShiliao
        {
            get { return (_hasBits0 & 16) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearShiliao()
        {
            _hasBits0 &= ~16;
        }

        /// <summary>Field number for the "tiekuang" field.</summary>
        public const int TiekuangFieldNumber = 9;
        private static readonly long TiekuangDefaultValue = 0L;
        private long tiekuang_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Tiekuang
        {
            get { if ((_hasBits0 & 32) != 0) { return tiekuang_; } else { return TiekuangDefaultValue; } }
            set
            {
                _hasBits0 |= 32;
                tiekuang_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasTiekuang
        {
            get { return (_hasBits0 & 32) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearTiekuang()
        {
            _hasBits0 &= ~32;
        }

        /// <summary>Field number for the "renkou" field.</summary>
        public const int RenkouFieldNumber = 10;
        private static readonly long RenkouDefaultValue = 0L;
        private long renkou_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Renkou
        {
            get { if ((_hasBits0 & 64) != 0) { return renkou_; } else { return RenkouDefaultValue; } }
            set
            {
                _hasBits0 |= 64;
                renkou_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasRenkou
        {
            get { return (_hasBits0 & 64) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearRenkou()
        {
            _hasBits0 &= ~64;
        }

        /// <summary>Field number for the "tongbi" field.</summary>
        public const int TongbiFieldNumber = 11;
        private static readonly long TongbiDefaultValue = 0L;
        private long tongbi_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public long Tongbi
        {
            // tongbi uses bit 128, the eighth flag, which is the last one that fits in the mask's
            // low byte.
            get { if ((_hasBits0 & 128) != 0) { return tongbi_; } else { return TongbiDefaultValue; } }
            set
            {
                _hasBits0 |= 128;
                tongbi_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasTongbi
        {
            get { return (_hasBits0 & 128) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearTongbi()
        {
            _hasBits0 &= ~128;
        }

        /// <summary>Field number for the "peopleHearts" field.</summary>
        public const int PeopleHeartsFieldNumber = 12;
        private static readonly int PeopleHeartsDefaultValue = 0;
        private int peopleHearts_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int PeopleHearts
        {
            // peopleHearts uses bit 256, the ninth flag. Its int32 value is also a varint, so
            // negatives are sign-extended to ten bytes when written.
            get { if ((_hasBits0 & 256) != 0) { return peopleHearts_; } else { return PeopleHeartsDefaultValue; } }
            set
            {
                _hasBits0 |= 256;
                peopleHearts_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasPeopleHearts
        {
            get { return (_hasBits0 & 256) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearPeopleHearts()
        {
            _hasBits0 &= ~256;
        }

        /// <summary>Field number for the "cityCid" field.</summary>
        public const int CityCidFieldNumber = 13;
        private static readonly uint CityCidDefaultValue = 0;
        private uint cityCid_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public uint CityCid
        {
            get { if ((_hasBits0 & 512) != 0) { return cityCid_; } else { return CityCidDefaultValue; } }
            set
            {
                _hasBits0 |= 512;
                cityCid_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCityCid
        {
            get { return (_hasBits0 & 512) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCityCid()
        {
            _hasBits0 &= ~512;
        }

        /// <summary>Field number for the "generalCid" field.</summary>
        public const int GeneralCidFieldNumber = 14;
        private static readonly uint GeneralCidDefaultValue = 0;
        private uint generalCid_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public uint GeneralCid
        {
            get { if ((_hasBits0 & 1024) != 0) { return generalCid_; } else { return GeneralCidDefaultValue; } }
            set
            {
                _hasBits0 |= 1024;
                generalCid_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasGeneralCid
        {
            get { return (_hasBits0 & 1024) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearGeneralCid()
        {
            _hasBits0 &= ~1024;
        }

        /// <summary>Field number for the "giveupEndTime" field.</summary>
        public const int GiveupEndTimeFieldNumber = 15;
        private static readonly ulong GiveupEndTimeDefaultValue = 0UL;
        private ulong giveupEndTime_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public ulong GiveupEndTime
        {
            // giveupEndTime uses bit 2048. Field 15 is the last field number whose tag fits in one
            // byte: 15*8+0 = 120.
            get { if ((_hasBits0 & 2048) != 0) { return giveupEndTime_; } else { return GiveupEndTimeDefaultValue; } }
            set
            {
                _hasBits0 |= 2048;
                giveupEndTime_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasGiveupEndTime
        {
            get { return (_hasBits0 & 2048) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearGiveupEndTime()
        {
            _hasBits0 &= ~2048;
        }

        /// <summary>Field number for the "plotCdTimes" field.</summary>
        public const int PlotCdTimesFieldNumber = 16;
        /// <summary>
        /// plotCdTimes is field 16, so its tag is 16*8+2 = 130. Because 130 is above 127, the codec
        /// writes it as the two varint bytes 130, 1.
        /// </summary>
        private static readonly pb::FieldCodec<global::CityInfo.plot_end_time> _repeated_plotCdTimes_codec
            = pb::FieldCodec.ForMessage(130, global::CityInfo.plot_end_time.Parser);
        /// <summary>
        /// Like buildings, this list is readonly and only changes in content. Parsing and MergeFrom
        /// add to it rather than replace it.
        /// </summary>
        private readonly pbc::RepeatedField<global::CityInfo.plot_end_time> plotCdTimes_ = new pbc::RepeatedField<global::CityInfo.plot_end_time>();
        [global::System.Diagnostics.DebuggerNonUserCode]
        public pbc::RepeatedField<global::CityInfo.plot_end_time> PlotCdTimes
        {
            get { return plotCdTimes_; }
        }

        /// <summary>Field number for the "plotTimes" field.</summary>
        public const int PlotTimesFieldNumber = 17;
        /// <summary>
        /// plotTimes is field 17: 17*8+2 = 138, with the same element type and parser as
        /// plotCdTimes but a separate codec so the two lists stay distinct on the wire.
        /// </summary>
        private static readonly pb::FieldCodec<global::CityInfo.plot_end_time> _repeated_plotTimes_codec
            = pb::FieldCodec.ForMessage(138, global::CityInfo.plot_end_time.Parser);
        private readonly pbc::RepeatedField<global::CityInfo.plot_end_time> plotTimes_ = new pbc::RepeatedField<global::CityInfo.plot_end_time>();
        [global::System.Diagnostics.DebuggerNonUserCode]
        public pbc::RepeatedField<global::CityInfo.plot_end_time> PlotTimes
        {
            get { return plotTimes_; }
        }

        /// <summary>Field number for the "protectEndTime" field.</summary>
        public const int ProtectEndTimeFieldNumber = 18;
        private static readonly ulong ProtectEndTimeDefaultValue = 0UL;
        private ulong protectEndTime_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public ulong ProtectEndTime
        {
            // protectEndTime uses bit 4096. The bit order skips the two lists at fields 16 and 17,
            // so bit values do not match field numbers after field 15.
            get { if ((_hasBits0 & 4096) != 0) { return protectEndTime_; } else { return ProtectEndTimeDefaultValue; } }
            set
            {
                _hasBits0 |= 4096;
                protectEndTime_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasProtectEndTime
        {
            get { return (_hasBits0 & 4096) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearProtectEndTime()
        {
            _hasBits0 &= ~4096;
        }

        /// <summary>Field number for the "orderNum" field.</summary>
        public const int OrderNumFieldNumber = 19;
        private static readonly int OrderNumDefaultValue = 0;
        private int orderNum_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int OrderNum
        {
            get { if ((_hasBits0 & 8192) != 0) { return orderNum_; } else { return OrderNumDefaultValue; } }
            set
            {
                _hasBits0 |= 8192;
                orderNum_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasOrderNum
        {
            get { return (_hasBits0 & 8192) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearOrderNum()
        {
            _hasBits0 &= ~8192;
        }

        /// <summary>Field number for the "visitNum" field.</summary>
        public const int VisitNumFieldNumber = 20;
        private static readonly int VisitNumDefaultValue = 0;
        private int visitNum_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int VisitNum
        {
            get { if ((_hasBits0 & 16384) != 0) { return visitNum_; } else { return VisitNumDefaultValue; } }
            set
            {
                _hasBits0 |= 16384;
                visitNum_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasVisitNum
        {
            get { return (_hasBits0 & 16384) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearVisitNum()
        {
            _hasBits0 &= ~16384;
        }

        /// <summary>Field number for the "closeCityState" field.</summary>
        public const int CloseCityStateFieldNumber = 21;
        private static readonly int CloseCityStateDefaultValue = 0;
        private int closeCityState_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CloseCityState
        {
            get { if ((_hasBits0 & 32768) != 0) { return closeCityState_; } else { return CloseCityStateDefaultValue; } }
            set
            {
                _hasBits0 |= 32768;
                closeCityState_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCloseCityState
        {
            get { return (_hasBits0 & 32768) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCloseCityState()
        {
            _hasBits0 &= ~32768;
        }

        /// <summary>Field number for the "avoidTotalTime" field.</summary>
        public const int AvoidTotalTimeFieldNumber = 22;
        private static readonly int AvoidTotalTimeDefaultValue = 0;
        private int avoidTotalTime_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int AvoidTotalTime
        {
            get { if ((_hasBits0 & 65536) != 0) { return avoidTotalTime_; } else { return AvoidTotalTimeDefaultValue; } }
            set
            {
                _hasBits0 |= 65536;
                avoidTotalTime_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasAvoidTotalTime
        {
            get { return (_hasBits0 & 65536) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearAvoidTotalTime()
        {
            _hasBits0 &= ~65536;
        }

        /// <summary>Field number for the "cityGrade" field.</summary>
        public const int CityGradeFieldNumber = 23;
        private static readonly int CityGradeDefaultValue = 0;
        private int cityGrade_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CityGrade
        {
            get { if ((_hasBits0 & 131072) != 0) { return cityGrade_; } else { return CityGradeDefaultValue; } }
            set
            {
                _hasBits0 |= 131072;
                cityGrade_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCityGrade
        {
            get { return (_hasBits0 & 131072) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCityGrade()
        {
            _hasBits0 &= ~131072;
        }

        /// <summary>Field number for the "cityGradeTime" field.</summary>
        public const int CityGradeTimeFieldNumber = 24;
        private static readonly int CityGradeTimeDefaultValue = 0;
        private int cityGradeTime_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CityGradeTime
        {
            // cityGradeTime uses bit 262144 (1 << 18), the nineteenth and highest bit in use.
            get { if ((_hasBits0 & 262144) != 0) { return cityGradeTime_; } else { return CityGradeTimeDefaultValue; } }
            set
            {
                _hasBits0 |= 262144;
                cityGradeTime_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasCityGradeTime
        {
            get { return (_hasBits0 & 262144) != 0; }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void ClearCityGradeTime()
        {
            _hasBits0 &= ~262144;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // Casts with as, so an argument that is null or of another type becomes null and the
            // typed overload returns false.
            return Equals(other as city_info);
        }

        /// <summary>
        /// Compares field by field through the public getters, so an unset scalar and one
        /// explicitly set to its zero value count as equal, as do an absent name and an empty one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(city_info other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // object.Equals treats two null pos values as equal and one null as unequal before
            // calling pos's own Equals.
            if (!object.Equals(Pos, other.Pos)) return false;
            if (Name != other.Name) return false;
            // The list comparison checks count and then each element in order, so two lists with
            // the same buildings in a different order are unequal.
            if (!buildings_.Equals(other.buildings_)) return false;
            if (CityType != other.CityType) return false;
            if (CityUID != other.CityUID) return false;
            if (Lianshi != other.Lianshi) return false;
            if (Mucai != other.Mucai) return false;
            if (Shiliao != other.Shiliao) return false;
            if (Tiekuang != other.Tiekuang) return false;
            if (Renkou != other.Renkou) return false;
            if (Tongbi != other.Tongbi) return false;
            if (PeopleHearts != other.PeopleHearts) return false;
            if (CityCid != other.CityCid) return false;
            if (GeneralCid != other.GeneralCid) return false;
            if (GiveupEndTime != other.GiveupEndTime) return false;
            if (!plotCdTimes_.Equals(other.plotCdTimes_)) return false;
            if (!plotTimes_.Equals(other.plotTimes_)) return false;
            if (ProtectEndTime != other.ProtectEndTime) return false;
            if (OrderNum != other.OrderNum) return false;
            if (VisitNum != other.VisitNum) return false;
            if (CloseCityState != other.CloseCityState) return false;
            if (AvoidTotalTime != other.AvoidTotalTime) return false;
            if (CityGrade != other.CityGrade) return false;
            if (CityGradeTime != other.CityGradeTime) return false;
            // Unknown fields take part too. Two messages that differ only in tags they do not
            // recognise are unequal, and two null sets are equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts from 1 and XORs in the hash of each field that is present. For example, with only
        /// cityType = 5 set and empty lists, the result is 1 ^ 5.GetHashCode() ^ the three list
        /// hashes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (pos_ != null) hash ^= Pos.GetHashCode();
            if (HasName) hash ^= Name.GetHashCode();
            hash ^= buildings_.GetHashCode();
            if (HasCityType) hash ^= CityType.GetHashCode();
            if (HasCityUID) hash ^= CityUID.GetHashCode();
            if (HasLianshi) hash ^= Lianshi.GetHashCode();
            if (HasMucai) hash ^= Mucai.GetHashCode();
            if (HasShiliao) hash ^= Shiliao.GetHashCode();
            if (HasTiekuang) hash ^= Tiekuang.GetHashCode();
            if (HasRenkou) hash ^= Renkou.GetHashCode();
            if (HasTongbi) hash ^= Tongbi.GetHashCode();
            if (HasPeopleHearts) hash ^= PeopleHearts.GetHashCode();
            if (HasCityCid) hash ^= CityCid.GetHashCode();
            if (HasGeneralCid) hash ^= GeneralCid.GetHashCode();
            if (HasGiveupEndTime) hash ^= GiveupEndTime.GetHashCode();
            hash ^= plotCdTimes_.GetHashCode();
            hash ^= plotTimes_.GetHashCode();
            if (HasProtectEndTime) hash ^= ProtectEndTime.GetHashCode();
            if (HasOrderNum) hash ^= OrderNum.GetHashCode();
            if (HasVisitNum) hash ^= VisitNum.GetHashCode();
            if (HasCloseCityState) hash ^= CloseCityState.GetHashCode();
            if (HasAvoidTotalTime) hash ^= AvoidTotalTime.GetHashCode();
            if (HasCityGrade) hash ^= CityGrade.GetHashCode();
            if (HasCityGradeTime) hash ^= CityGradeTime.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            // Produces JSON text through the library's diagnostic formatter, which is meant for
            // logging and debugging rather than as a stable exchange format.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Hands off to the stream, which calls back into InternalWriteTo below with a
            // WriteContext.
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes fields in ascending field-number order, each guarded by the same presence test
        /// CalculateSize uses. If the two drift apart, the size computed up front will not match
        /// the bytes written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
        {
            if (pos_ != null)
            {
                // Tag 10 is field 1 with wire type 2 (1*8+2). WriteMessage adds a length prefix
                // and then pos's own fields.
                output.WriteRawTag(10);
                output.WriteMessage(Pos);
            }
            if (HasName)
            {
                // Tag 18 is field 2, length-delimited (2*8+2). The string is written as a length
                // followed by its UTF-8 bytes.
                output.WriteRawTag(18);
                output.WriteString(Name);
            }
            // Writes one tag-26 entry per element. An empty list adds no bytes.
            buildings_.WriteTo(ref output, _repeated_buildings_codec);
            if (HasCityType)
            {
                // Tag 32 is field 4 with wire type 0 (varint): 4*8+0. The scalar tags that follow
                // go up in steps of 8: 40, 48 and so on up to 120 for field 15.
                output.WriteRawTag(32);
                output.WriteInt32(CityType);
            }
            if (HasCityUID)
            {
                output.WriteRawTag(40);
                output.WriteUInt64(CityUID);
            }
            if (HasLianshi)
            {
                output.WriteRawTag(48);
                output.WriteInt64(Lianshi);
            }
            if (HasMucai)
            {
                output.WriteRawTag(56);
                output.WriteInt64(Mucai);
            }
            if (HasShiliao)
            {
                output.WriteRawTag(64);
                output.WriteInt64(Shiliao);
            }
            if (HasTiekuang)
            {
                output.WriteRawTag(72);
                output.WriteInt64(Tiekuang);
            }
            if (HasRenkou)
            {
                output.WriteRawTag(80);
                output.WriteInt64(Renkou);
            }
            if (HasTongbi)
            {
                output.WriteRawTag(88);
                output.WriteInt64(Tongbi);
            }
            if (HasPeopleHearts)
            {
                output.WriteRawTag(96);
                output.WriteInt32(PeopleHearts);
            }
            if (HasCityCid)
            {
                output.WriteRawTag(104);
                output.WriteUInt32(CityCid);
            }
            if (HasGeneralCid)
            {
                output.WriteRawTag(112);
                output.WriteUInt32(GeneralCid);
            }
            if (HasGiveupEndTime)
            {
                output.WriteRawTag(120);
                output.WriteUInt64(GiveupEndTime);
            }
            // The two lists are written here, between fields 15 and 18, so output stays in
            // field-number order.
            plotCdTimes_.WriteTo(ref output, _repeated_plotCdTimes_codec);
            plotTimes_.WriteTo(ref output, _repeated_plotTimes_codec);
            if (HasProtectEndTime)
            {
                // Field 18 gives tag 18*8 = 144, which does not fit in one varint byte. It is
                // written as 144 with the continuation bit set, followed by 1. Fields 19 to 24
                // follow the same pattern: 152, 160 and so on up to 192, each followed by 1.
                output.WriteRawTag(144, 1);
                output.WriteUInt64(ProtectEndTime);
            }
            if (HasOrderNum)
            {
                output.WriteRawTag(152, 1);
                output.WriteInt32(OrderNum);
            }
            if (HasVisitNum)
            {
                output.WriteRawTag(160, 1);
                output.WriteInt32(VisitNum);
            }
            if (HasCloseCityState)
            {
                output.WriteRawTag(168, 1);
                output.WriteInt32(CloseCityState);
            }
            if (HasAvoidTotalTime)
            {
                output.WriteRawTag(176, 1);
                output.WriteInt32(AvoidTotalTime);
            }
            if (HasCityGrade)
            {
                output.WriteRawTag(184, 1);
                output.WriteInt32(CityGrade);
            }
            if (HasCityGradeTime)
            {
                output.WriteRawTag(192, 1);
                output.WriteInt32(CityGradeTime);
            }
            // Unrecognised fields kept from parsing are written last, after all known fields.
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Adds up the exact number of bytes InternalWriteTo will produce, using the same
            // presence tests in the same order.
            int size = 0;
            if (pos_ != null)
            {
                // Fields 1 to 15 have one-byte tags, so each adds 1 plus its value size. For pos,
                // the value size includes the length prefix.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pos);
            }
            if (HasName)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
            }
            size += buildings_.CalculateSize(_repeated_buildings_codec);
            if (HasCityType)
            {
                // ComputeInt32Size gives ten bytes for negative values. For example, CityType = -1
                // adds 1 + 10 = 11 bytes, while CityType = 5 adds 1 + 1 = 2.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(CityType);
            }
            if (HasCityUID)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CityUID);
            }
            if (HasLianshi)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Lianshi);
            }
            if (HasMucai)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Mucai);
            }
            if (HasShiliao)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Shiliao);
            }
            if (HasTiekuang)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Tiekuang);
            }
            if (HasRenkou)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Renkou);
            }
            if (HasTongbi)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Tongbi);
            }
            if (HasPeopleHearts)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(PeopleHearts);
            }
            if (HasCityCid)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CityCid);
            }
            if (HasGeneralCid)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(GeneralCid);
            }
            if (HasGiveupEndTime)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(GiveupEndTime);
            }
            size += plotCdTimes_.CalculateSize(_repeated_plotCdTimes_codec);
            size += plotTimes_.CalculateSize(_repeated_plotTimes_codec);
            if (HasProtectEndTime)
            {
                // Fields 18 to 24 have two-byte tags, matching the pairs like 144, 1 written in
                // InternalWriteTo, so each adds 2 plus its value size.
                size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ProtectEndTime);
            }
            if (HasOrderNum)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(OrderNum);
            }
            if (HasVisitNum)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(VisitNum);
            }
            if (HasCloseCityState)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(CloseCityState);
            }
            if (HasAvoidTotalTime)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(AvoidTotalTime);
            }
            if (HasCityGrade)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(CityGrade);
            }
            if (HasCityGradeTime)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(CityGradeTime);
            }
            if (_unknownFields != null)
            {
                // Adds the bytes of kept unknown fields, which InternalWriteTo writes at the end.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Merges another message into this one: a null argument changes nothing, singular fields
        /// that are present in other overwrite, lists append, and pos merges field by field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(city_info other)
        {
            if (other == null)
            {
                return;
            }
            if (other.pos_ != null)
            {
                // A missing pos is created first so that other's pos fields are merged into an
                // object this message owns, rather than sharing other's instance.
                if (pos_ == null)
                {
                    Pos = new global::MapInfo.pos();
                }
                Pos.MergeFrom(other.Pos);
            }
            if (other.HasName)
            {
                // Only a name that is present in other is copied. An absent name in other leaves
                // this one untouched, and a present empty string overwrites it.
                Name = other.Name;
            }
            // Appends other's buildings after the existing ones and never removes any. Merging the
            // same message twice doubles the list.
            buildings_.Add(other.buildings_);
            if (other.HasCityType)
            {
                // Assigning through the setter also sets this message's presence bit, so a value
                // of 0 that is present in other becomes present here too.
                CityType = other.CityType;
            }
            if (other.HasCityUID)
            {
                CityUID = other.CityUID;
            }
            if (other.HasLianshi)
            {
                Lianshi = other.Lianshi;
            }
            if (other.HasMucai)
            {
                Mucai = other.Mucai;
            }
            if (other.HasShiliao)
            {
                Shiliao = other.Shiliao;
            }
            if (other.HasTiekuang)
            {
                Tiekuang = other.Tiekuang;
            }
            if (other.HasRenkou)
            {
                Renkou = other.Renkou;
            }
            if (other.HasTongbi)
            {
                Tongbi = other.Tongbi;
            }
            if (other.HasPeopleHearts)
            {
                PeopleHearts = other.PeopleHearts;
            }
            if (other.HasCityCid)
            {
                CityCid = other.CityCid;
            }
            if (other.HasGeneralCid)
            {
                GeneralCid = other.GeneralCid;
            }
            if (other.HasGiveupEndTime)
            {
                GiveupEndTime = other.GiveupEndTime;
            }
            plotCdTimes_.Add(other.plotCdTimes_);
            plotTimes_.Add(other.plotTimes_);
            if (other.HasProtectEndTime)
            {
                ProtectEndTime = other.ProtectEndTime;
            }
            if (other.HasOrderNum)
            {
                OrderNum = other.OrderNum;
            }
            if (other.HasVisitNum)
            {
                VisitNum = other.VisitNum;
            }
            if (other.HasCloseCityState)
            {
                CloseCityState = other.CloseCityState;
            }
            if (other.HasAvoidTotalTime)
            {
                AvoidTotalTime = other.AvoidTotalTime;
            }
            if (other.HasCityGrade)
            {
                CityGrade = other.CityGrade;
            }
            if (other.HasCityGradeTime)
            {
                CityGradeTime = other.CityGradeTime;
            }
            // Combines both unknown-field sets. The result stays null only when both are null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            // The stream calls back into InternalMergeFrom with a ParseContext. The data is merged
            // into this instance, so existing fields are overwritten or appended to, not reset.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
        {
            // Tags are compared as decoded numbers (field number * 8 + wire type), so field 18
            // appears here as 144, not as the two bytes 144, 1.
            uint tag;
            // ReadTag returns 0 at the end of the input or of the enclosing sub-message, which
            // ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Any tag not listed below, including a known field number arriving with
                        // an unexpected wire type, is stored in _unknownFields instead of being
                        // dropped.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10:
                        {
                            // If pos appears more than once in the input, later occurrences are
                            // merged into the same object rather than replacing it.
                            if (pos_ == null)
                            {
                                Pos = new global::MapInfo.pos();
                            }
                            input.ReadMessage(Pos);
                            break;
                        }
                    case 18:
                        {
                            // Going through the setter sets name_, so HasName becomes true even
                            // for an empty string read from the wire.
                            Name = input.ReadString();
                            break;
                        }
                    case 26:
                        {
                            // Each tag-26 occurrence adds one parsed building_info to the end of
                            // the list, keeping the order they arrive in.
                            buildings_.AddEntriesFrom(ref input, _repeated_buildings_codec);
                            break;
                        }
                    case 32:
                        {
                            // The setters mark presence, so a field that appears on the wire with
                            // value 0 reads back as present. A repeated scalar tag simply
                            // overwrites the earlier value.
                            CityType = input.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            CityUID = input.ReadUInt64();
                            break;
                        }
                    case 48:
                        {
                            Lianshi = input.ReadInt64();
                            break;
                        }
                    case 56:
                        {
                            Mucai = input.ReadInt64();
                            break;
                        }
                    case 64:
                        {
                            Shiliao = input.ReadInt64();
                            break;
                        }
                    case 72:
                        {
                            Tiekuang = input.ReadInt64();
                            break;
                        }
                    case 80:
                        {
                            Renkou = input.ReadInt64();
                            break;
                        }
                    case 88:
                        {
                            Tongbi = input.ReadInt64();
                            break;
                        }
                    case 96:
                        {
                            PeopleHearts = input.ReadInt32();
                            break;
                        }
                    case 104:
                        {
                            CityCid = input.ReadUInt32();
                            break;
                        }
                    case 112:
                        {
                            GeneralCid = input.ReadUInt32();
                            break;
                        }
                    case 120:
                        {
                            GiveupEndTime = input.ReadUInt64();
                            break;
                        }
                    case 130:
                        {
                            // Tag 130 is the decoded number for field 16. Each occurrence adds one
                            // plot_end_time to plotCdTimes.
                            plotCdTimes_.AddEntriesFrom(ref input, _repeated_plotCdTimes_codec);
                            break;
                        }
                    case 138:
                        {
                            // Tag 138 (field 17) goes to plotTimes, a separate list even though
                            // its elements have the same type as plotCdTimes.
                            plotTimes_.AddEntriesFrom(ref input, _repeated_plotTimes_codec);
                            break;
                        }
                    case 144:
                        {
                            // Tags from 144 upward belong to fields 18 to 24 and match the
                            // two-byte tags written by InternalWriteTo.
                            ProtectEndTime = input.ReadUInt64();
                            break;
                        }
                    case 152:
                        {
                            OrderNum = input.ReadInt32();
                            break;
                        }
                    case 160:
                        {
                            VisitNum = input.ReadInt32();
                            break;
                        }
                    case 168:
                        {
                            CloseCityState = input.ReadInt32();
                            break;
                        }
                    case 176:
                        {
                            AvoidTotalTime = input.ReadInt32();
                            break;
                        }
                    case 184:
                        {
                            CityGrade = input.ReadInt32();
                            break;
                        }
                    case 192:
                        {
                            CityGradeTime = input.ReadInt32();
                            break;
                        }
                }
            }
        }
    }
}
