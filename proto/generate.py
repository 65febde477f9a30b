#!/usr/bin/env python3
"""Regenerates the protobuf classes that src/ lacks from the .proto files beside this script.

The .proto files describe whole files, so that each descriptor holder (MapInfoReflection, ...)
lists every message at the index the existing generated classes in src/ use. protoc writes all of
them; this script keeps only the classes that src/ does not have yet and writes them to
src/<folder>/<proto name>.g.cs. CsharpsReflection moves to the global namespace, where
src/Army/army.cs looks for it.

Run from anywhere: python3 proto/generate.py  (protoc from $PROTOC, else from the NuGet package
Google.Protobuf.Tools 3.36.2 in ~/.nuget/packages). The output is committed.
"""
import os, platform, re, subprocess, sys, tempfile

HERE = os.path.dirname(os.path.abspath(__file__))
ROOT = os.path.dirname(HERE)

# proto file -> (output file, classes that already exist in src/ and are dropped)
FILES = {
    "map_info.proto": ("src/MapInfo/map_info.g.cs", ["map_grid", "battle_report", "npc_city_ex"]),
    "city_info.proto": ("src/CityInfo/city_info.g.cs", ["city_info"]),
    "army_info.proto": ("src/ArmyInfo/army_info.g.cs", ["army_info", "army_march_info", "army_attr"]),
    "csharps.proto": ("src/Army/csharps.g.cs", ["broadcast_fight_ret", "get_march_path_req"]),
    "login.proto": ("src/Login/login.g.cs", ["PingReq", "PingRes", "ForceBigExitRes"]),
    "heartbeat.proto": ("src/Heartbeat/heartbeat.g.cs", []),
}


def find_protoc():
    if os.environ.get("PROTOC"):
        return os.environ["PROTOC"], None
    tools = os.path.expanduser("~/.nuget/packages/google.protobuf.tools/3.36.2/tools")
    arch = {"x86_64": "linux_x64", "aarch64": "linux_aarch64", "arm64": "linux_aarch64"}[platform.machine()]
    exe = os.path.join(tools, arch, "protoc")
    os.chmod(exe, 0o755)
    return exe, tools


def drop_blocks(lines, names):
    """Removes top-level (2-space indented) classes/enums named in names, with their leading
    doc comments and attributes."""
    out, i = [], 0
    start = re.compile(r"^  public (?:sealed partial class|static partial class|enum) (\w+)\b")
    while i < len(lines):
        m = start.match(lines[i])
        if m and m.group(1) in names:
            while out and (out[-1].startswith("  ///") or out[-1].startswith("  [")):
                out.pop()
            while lines[i] != "  }":
                i += 1
            i += 1
            if i < len(lines) and lines[i] == "":
                i += 1
            continue
        out.append(lines[i])
        i += 1
    return out


def move_reflection_to_global(lines, holder):
    """Takes the descriptor holder class out of its namespace and puts it before it."""
    begin = next(i for i, l in enumerate(lines) if l.startswith("  /// <summary>Holder for reflection"))
    end = next(i for i in range(begin, len(lines)) if lines[i] == "  }")
    block = [l[2:] if l.startswith("  ") else l for l in lines[begin:end + 1]]
    rest = lines[:begin] + lines[end + 1:]
    ns = next(i for i, l in enumerate(rest) if l.startswith("namespace "))
    rest = rest[:ns] + block + [""] + rest[ns:]
    return [l.replace("global::Army." + holder, "global::" + holder) for l in rest]


def main():
    protoc, include = find_protoc()
    with tempfile.TemporaryDirectory() as tmp:
        args = [protoc, "-I" + HERE] + (["-I" + include] if include else []) + ["--csharp_out=" + tmp]
        subprocess.check_call(args + [os.path.join(HERE, p) for p in FILES])
        for proto, (target, drop) in FILES.items():
            base = "".join(w[:1].upper() + w[1:] for w in proto[:-6].split("_"))
            text = open(os.path.join(tmp, base + ".cs"), encoding="utf-8").read()
            lines = drop_blocks(text.split("\n"), set(drop))
            if proto == "csharps.proto":
                lines = move_reflection_to_global(lines, "CsharpsReflection")
            note = ("// Written by proto/generate.py from proto/%s: only the parts that src/ lacks%s.\n"
                    % (proto, (" (the classes " + ", ".join(drop) + " are in the other files of this folder)") if drop else ""))
            path = os.path.join(ROOT, target)
            os.makedirs(os.path.dirname(path), exist_ok=True)
            with open(path, "w", encoding="utf-8", newline="\n") as f:
                f.write(note + "\n".join(lines))
            print("wrote", target)


if __name__ == "__main__":
    main()
