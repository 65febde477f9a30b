/*
 * Defines three Protocol Buffers message types for the Login package: PingReq, PingRes and
 * ForceBigExitRes. None of them declares a field of its own. Each class pairs one shared static
 * MessageParser with a per-instance UnknownFieldSet, and every member reads or writes only that
 * set, so fields a peer sends are kept through a parse and written back out. Writing goes WriteTo
 * → CodedOutputStream.WriteRawMessage → IBufferMessage.InternalWriteTo, and reading goes
 * MergeFrom(CodedInputStream) → ReadRawMessage → InternalMergeFrom. Descriptors are looked up in
 * LoginReflection.Descriptor by position, so each class's index must match the message order
 * there.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;


namespace Login {

    #region Messages
    /// <summary>
    /// 请求心跳消息
    /// </summary>
    public sealed class PingReq : pb::IMessage<PingReq>, pb::IBufferMessage {
        /// <summary>
        /// One parser per type, shared by all callers; its factory builds an empty PingReq that
        /// parsing then fills.
        /// </summary>
        private static readonly pb::MessageParser<PingReq> _parser = new pb::MessageParser<PingReq>(() => new PingReq());
        /// <summary>
        /// Holds every field read from the wire, since PingReq declares none; stays null until a
        /// field is read, merged or cloned in.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PingReq> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Position 2 in the file descriptor's message list; if the message order there changes
            // without this index, this returns another message's descriptor.
            get { return global::Login.LoginReflection.Descriptor.MessageTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingReq() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingReq(PingReq other) : this() {
            // The copy's only state is the unknown-field set, which is cloned rather than shared
            // with the source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingReq Clone() {
            return new PingReq(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as PingReq);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(PingReq other) {
            // A null argument compares unequal and the same reference compares equal, before any
            // field is examined.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Otherwise two messages are equal when their unknown-field sets are; two null sets
            // count as equal through object.Equals.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // Starts at 1 and folds in the unknown-field hash only when the set exists, so every
            // empty PingReq hashes to 1, consistent with Equals.
            int hash = 1;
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
            // Hands off to WriteRawMessage, which calls back into InternalWriteTo below.
            output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // With no unknown fields nothing is written, so an empty PingReq encodes to zero
            // bytes.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Mirrors InternalWriteTo: 0 when the unknown-field set is null, otherwise that set's
            // encoded size.
            int size = 0;
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(PingReq other) {
            // Merging from null is a no-op.
            if (other == null) {
                return;
            }
            // Folds the other message's unknown fields into this one's, creating the set if this
            // message has none yet.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            // Routes through ReadRawMessage, which calls InternalMergeFrom below.
            input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop; each tag read before
            // that is stored as an unknown field, because PingReq has no field number to match.
            while ((tag = input.ReadTag()) != 0) {
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            }
        }
    }

    /// <summary>
    /// 回复心跳消息
    /// </summary>
    public sealed class PingRes : pb::IMessage<PingRes>, pb::IBufferMessage {
        /// <summary>
        /// Shared parser, built the same way as PingReq's; PingRes also declares no fields, so all
        /// of its state lives in _unknownFields below.
        /// </summary>
        private static readonly pb::MessageParser<PingRes> _parser = new pb::MessageParser<PingRes>(() => new PingRes());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PingRes> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Position 3 in LoginReflection's message list; must follow the message order in that
            // descriptor.
            get { return global::Login.LoginReflection.Descriptor.MessageTypes[3]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingRes() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingRes(PingRes other) : this() {
            // Clones the unknown-field set so the copy and its source do not share it.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PingRes Clone() {
            return new PingRes(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as PingRes);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(PingRes other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Equality, and the hash below, depend only on the unknown-field sets, as in PingReq.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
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
            // An empty PingRes writes no bytes, and CalculateSize then returns 0.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(PingRes other) {
            if (other == null) {
                return;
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
            // Every tag up to the end of input (tag 0) is kept as an unknown field.
            while ((tag = input.ReadTag()) != 0) {
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            }
        }
    }

    /// <summary>
    /// 强制退出，主要是用于团队战时候的大退判断，如果玩家这个走这个接口得做大退逻辑
    /// </summary>
    public sealed class ForceBigExitRes : pb::IMessage<ForceBigExitRes>, pb::IBufferMessage {
        /// <summary>
        /// Parser for ForceBigExitRes; with no declared fields, a parsed instance holds only
        /// whatever unknown fields arrived.
        /// </summary>
        private static readonly pb::MessageParser<ForceBigExitRes> _parser = new pb::MessageParser<ForceBigExitRes>(() => new ForceBigExitRes());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ForceBigExitRes> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Position 4 in LoginReflection's message list, after PingReq at 2 and PingRes at 3.
            get { return global::Login.LoginReflection.Descriptor.MessageTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ForceBigExitRes() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ForceBigExitRes(ForceBigExitRes other) : this() {
            // Copies only the unknown-field set, the message's sole state.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ForceBigExitRes Clone() {
            return new ForceBigExitRes(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as ForceBigExitRes);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ForceBigExitRes other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Equal exactly when the unknown-field sets are equal, null sets included.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // All empty instances hash to 1.
            int hash = 1;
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
            // Writes only the preserved unknown fields, and nothing when there are none.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ForceBigExitRes other) {
            // A null source leaves this message untouched.
            if (other == null) {
                return;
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
            // Reads until ReadTag gives 0, storing every field as unknown.
            while ((tag = input.ReadTag()) != 0) {
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            }
        }
    }

    #endregion

}

#endregion Designer generated code
