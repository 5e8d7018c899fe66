# Stand-in for the outside seat-map service that ZALLADOR.IntegracionMapasTM.Mapas calls (the
# setting ApiMapasTM). It serves the maps held in mapas.json, each in the shape that
# Sincronizacion returns (Objetos.SincronizacionMapas: venue, room, Zones -> sectors -> Seats):
#   GET <path>/Sincronizacion?mapid=N                              the map N
#   GET <path>/PuestosPorSector?mapid=N&seccion=S&zona=Z&zonawebid=W
#       the seats of sector S of the zone with sqlId W (or, failing that, named Z) of map N, as
#       Objetos.PuestasWeb: ID (the seat's sqlId), Row, NumberSeat (its label), Numeration (its
#       place in its row) and Weighing (its place in the sector).
# Usage: mapas.py HOST PORT
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "mapas.json"), encoding="utf-8") as f:
    MAPAS = {m["MapID"]: m for m in json.load(f)}


def puestos_por_sector(mapa, seccion, zona, zonawebid):
    zonas = [z for z in mapa["Zones"] if str(z["sqlId"]) == zonawebid] or \
            [z for z in mapa["Zones"] if z["Name"] == zona]
    puestos = []
    for z in zonas[:1]:
        for s in z["sectors"]:
            if s["Name"] != seccion:
                continue
            por_fila = {}
            for i, seat in enumerate(s["Seats"], 1):
                por_fila[seat["Row"]] = por_fila.get(seat["Row"], 0) + 1
                puestos.append({"ID": str(seat["sqlId"]), "Row": seat["Row"], "NumberSeat": seat["Label"],
                                "Numeration": por_fila[seat["Row"]], "Weighing": i})
    return puestos


class Manejador(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        recurso = url.path.rstrip("/").rsplit("/", 1)[-1]
        try:
            mapa = MAPAS[int(q.get("mapid", ""))]
        except (ValueError, KeyError):
            return self.responder(404, {"Message": "mapa no encontrado"})
        if recurso == "Sincronizacion":
            return self.responder(200, mapa)
        if recurso == "PuestosPorSector":
            return self.responder(200, puestos_por_sector(mapa, q.get("seccion"), q.get("zona"), q.get("zonawebid")))
        self.responder(404, {"Message": "recurso desconocido"})

    def responder(self, codigo, cuerpo):
        datos = json.dumps(cuerpo).encode("utf-8")
        self.send_response(codigo)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)


if __name__ == "__main__":
    ThreadingHTTPServer((sys.argv[1], int(sys.argv[2])), Manejador).serve_forever()
