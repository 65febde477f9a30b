#!/usr/bin/env python3
"""Writes the shipped small map (100 x 100 tiles) under Assets/Resources/MapData/, in the binary format that
DRAVIREX.MapLayerFile.LoadBinaray reads (.NET BinaryReader, little-endian; strings are a 7-bit length and
UTF-8), together with the one-byte-per-tile projection tables that MapLayerManager takes by layer name and a
blank placeholder file for every sprite the map names. The build runs it (Program.csproj); nothing it writes
is committed.

Usage: make_map.py [output folder, default Assets/Resources/MapData beside this script's folder]
"""
import os
import struct
import sys

W, H = 100, 100          # MapPositionHelper.MapSize's default must match (src/DRAVIREX/MapPositionHelper.cs)
VERSION = 1
FREE, TILE, TILEBIAS = 0, 1, 2


def tile_pos(x, y):
    """MapPositionHelper.CaulculateTilePos: the world centre of a tile."""
    k, e = x // 2, x % 2
    return ((k - y) * 1.6, (-y - 3 * k - 2 * e) * 0.8)


class Writer:
    def __init__(self):
        self.b = bytearray()

    def i32(self, v): self.b += struct.pack('<i', v)
    def f32(self, *vs): self.b += struct.pack('<%df' % len(vs), *vs)
    def u8(self, v): self.b += bytes([v])
    def bool(self, v): self.b += bytes([1 if v else 0])

    def str(self, s):
        data = s.encode('utf-8')
        n = len(data)
        while n >= 0x80:
            self.b.append((n & 0x7F) | 0x80)
            n >>= 7
        self.b.append(n)
        self.b += data


sprites = set()


def static_res(w, name, path, blend=False):
    w.str(name); w.u8(0); w.bool(blend); w.f32(1, 1)
    w.str(path); w.i32(100); w.str('')
    sprites.add(path)


def animate_res(w, name, path, frames=4, blend=False):
    w.str(name); w.u8(1); w.bool(blend); w.f32(1, 1)
    w.str(path); w.i32(200); w.str('')
    w.bool(False); w.f32(0, 0)                  # shadow, shadow position
    w.i32(0); w.i32(frames)                     # start frame, frame count
    w.i32(200); w.i32(200)                      # frame size in pixels
    w.i32(200 * frames); w.i32(200)             # texture size
    sprites.add(path)


def group_res(w, name, subs, length=1.0):
    """subs: (sub resource name, position keyframes [(t, x, y)])."""
    w.str(name); w.u8(2); w.bool(False); w.f32(1, 1)
    w.str(''); w.f32(length); w.i32(len(subs))
    for sub, keys in subs:
        w.str(sub); w.f32(0, 0, 1, 1, 0); w.i32(0)   # position, scale, z order, frame bias
        w.i32(len(keys))
        for t, x, y in keys:
            w.f32(t, x, y)
        w.i32(0); w.i32(0); w.i32(0)                 # scale, z order and visibility keyframes


def layer(w, name, index, kind, res, elements=(), projs=()):
    """res: functions writing one resource each; elements: (res name, x, y); projs: (id, res name, data name)."""
    w.str(name); w.i32(index); w.u8(kind); w.bool(True); w.bool(False)
    w.i32(len(res))
    for r in res:
        r(w)
    w.i32(len(elements))
    for rn, x, y in elements:
        w.str(rn); w.f32(x, y, 0, 0)                 # position, z bias, rotation
    w.i32(len(projs))
    for pid, rn, dn in projs:
        w.u8(pid); w.str(rn); w.str(dn)


# One byte per tile, key y * W + x. Rules are plain patterns so the data can be read off this file.
def table(rule):
    return bytes(rule(x, y) for y in range(H) for x in range(W))


TABLES = {
    'GroundDynamicProjs': table(lambda x, y: 2 if (x // 10 + y // 10) % 4 == 0 else 1),        # 1 grass, 2 sand
    'TerrainDynamicProjs': table(lambda x, y: 1 if (x % 17 == 3 and y % 13 == 5) else (2 if (x * 7 + y * 3) % 23 == 0 else 0)),
    'ResourceDynamicProjs': table(lambda x, y: 1 + (x + y) % 4 if (x % 5 == 2 and y % 5 == 2) else 0),
    'ZhouDynamicProjs': table(lambda x, y: 1 + (x >= W // 2) + 2 * (y >= H // 2)),              # states 1..4
    'JunDynamicProjs': table(lambda x, y: 1 + (x // 20) + 5 * (y // 20)),                       # counties 1..25
    'ColorDynamicProjs': table(lambda x, y: 0),
    'ShadowDynamicProjs': table(lambda x, y: 0),
    'huafenDynamicProjs': table(lambda x, y: 0),
    'LandBaseDynamicProjs': table(lambda x, y: 0),
    'RiverBaseDynamicProjs': table(lambda x, y: 0),
    'WireDynamicProjs': table(lambda x, y: 0),
}

ARMY_MODELS = ['mache', 'Group_zhenchabing', 'Group_qibing', 'Group_dunbing', 'Group_gongbing',
               'Group_qiangbing', 'Group_qixie', 'Group_mache', 'Group_lianhejun']
# Every animation name ArmyRender asks for, by army state, command and the building it fights or guards at.
ARMY_ANIMS = ['stand', 'walk', 'run', 'attack', 'dadiping', 'zhushou_ziyuandi', 'attackEleven', 'tuntian', 'fall01',
              'zhushou11', 'zhushou23', 'zhushou7', 'gongzhan', 'attack23', 'zizhong']
ROADS = {
    'road_east': [(x, 50) for x in range(10, 91)],
    'road_south': [(50, y) for y in range(10, 91)],
}


def build():
    w = Writer()
    w.i32(VERSION); w.i32(W); w.i32(H)
    layers = []

    layers.append(lambda w, i: layer(w, 'Ground_Ghange', i, TILE,
        [lambda w: static_res(w, 'grass', 'ground/grass.png'), lambda w: static_res(w, 'sand', 'ground/sand.png')],
        projs=[(1, 'grass', '1'), (2, 'sand', '2')]))
    layers.append(lambda w, i: layer(w, 'Terrain', i, TILE,
        [lambda w: static_res(w, 'mountain', 'terrain/mountain.png'), lambda w: static_res(w, 'forest', 'terrain/forest.png')],
        projs=[(1, 'mountain', '1'), (2, 'forest', '2')]))
    res_names = ['farm', 'wood', 'iron', 'stone']
    layers.append(lambda w, i: layer(w, 'Resource', i, TILEBIAS,
        [(lambda n: (lambda w: static_res(w, n, 'resource/%s.png' % n)))(n) for n in res_names],
        projs=[(k + 1, n, str(101 + k)) for k, n in enumerate(res_names)]))
    layers.append(lambda w, i: layer(w, 'Zhou', i, TILE, []))
    layers.append(lambda w, i: layer(w, 'Jun', i, TILE, []))
    layers.append(lambda w, i: layer(w, 'Color', i, TILE,
        [(lambda n: (lambda w: static_res(w, 'color%d' % n, 'color/color%d.png' % n)))(n) for n in range(1, 5)],
        projs=[(n, 'color%d' % n, str(n)) for n in range(1, 5)]))
    layers.append(lambda w, i: layer(w, 'Shadow', i, TILE, []))
    # Road markers and trees: elements placed by the file, found through the quadtree.
    road_points = [tile_pos(x, y) for pts in ROADS.values() for (x, y) in pts[::10]]
    layers.append(lambda w, i: layer(w, 'lujing', i, FREE, [lambda w: static_res(w, 'roadpoint', 'road/roadpoint.png')],
        elements=[('roadpoint', px, py) for px, py in road_points]))
    trees = [tile_pos(x, y) for y in range(4, H, 8) for x in range(4, W, 8)]
    layers.append(lambda w, i: layer(w, 'Deco', i, FREE, [lambda w: static_res(w, 'tree', 'deco/tree.png')],
        elements=[('tree', px, py) for px, py in trees]))
    army = []
    for m in ARMY_MODELS:
        for a in ARMY_ANIMS:
            for arrow in range(1, 9):
                army.append((lambda n: (lambda w: animate_res(w, n, 'army/%s.png' % n.replace('/', '_'))))('%s/%s[%d]' % (m, a, arrow)))
    layers.append(lambda w, i: layer(w, 'Army', i, FREE, army))
    layers.append(lambda w, i: layer(w, 'Building', i, FREE,
        [lambda w: static_res(w, 'cheng[1]', 'building/cheng.png'), lambda w: static_res(w, 'zhucheng[1]', 'building/zhucheng.png')]))
    base = [(lambda n: (lambda w: animate_res(w, n, 'effect/%s.png' % n.replace('/', '_'))))('effect_XingJunYan/stand[%d]' % a) for a in range(1, 9)]
    base.append(lambda w: animate_res(w, 'mianzhanqi', 'effect/mianzhanqi.png'))
    base.append(lambda w: group_res(w, 'Group_mianzhanqi/stand[1]', [('mianzhanqi', [])]))
    layers.append(lambda w, i: layer(w, 'BaseEffect', i, FREE, base))
    top = [lambda w: animate_res(w, 'flag', 'effect/flag.png'), lambda w: animate_res(w, 'lingqi', 'effect/lingqi.png')]
    bob = [(0.0, 0.0, 0.0), (0.5, 0.0, 0.2), (1.0, 0.0, 0.0)]          # a flag that bobs up and down once a second
    top.append(lambda w: group_res(w, 'biaoji[1]', [('flag', bob)]))
    top.append(lambda w: group_res(w, 'tongmengbiaoji[1]', [('flag', bob)]))
    top.append(lambda w: group_res(w, 'Group_lingqi/stand[1]', [('lingqi', [])]))
    layers.append(lambda w, i: layer(w, 'TopEffect', i, FREE, top))

    w.i32(len(layers))
    for i, make in enumerate(layers):
        make(w, i)

    w.i32(len(ROADS))
    for name, pts in ROADS.items():
        w.str(name); w.i32(len(pts))
        for x, y in pts:
            w.f32(*tile_pos(x, y))
    # Trailing bytes the loader never reads: its progress reports compare the kB read with the kB of the
    # whole stream, and this keeps every report before the last one below "all read".
    w.b += bytes(2048)
    return bytes(w.b)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    out = sys.argv[1] if len(sys.argv) > 1 else os.path.join(here, '..', 'Resources', 'MapData')
    os.makedirs(out, exist_ok=True)
    data = build()
    with open(os.path.join(out, 'MapData.bytes'), 'wb') as f:
        f.write(data)
    for name, t in TABLES.items():
        with open(os.path.join(out, name + '.bytes'), 'wb') as f:
            f.write(t)
    for path in sprites:
        p = os.path.join(out, path)
        os.makedirs(os.path.dirname(p), exist_ok=True)
        open(p, 'wb').close()


if __name__ == '__main__':
    main()
