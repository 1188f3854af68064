// nhGeom: geometría plana de las polilíneas del registro.
// Vértices como los escribe Util.VeticesToString: "x y[ bulge],x y[ bulge],..." (punto decimal).
var nhGeom = {
	// Convierte la cadena de vértices en [{x, y, b}].
	leerVertices: function (texto) {
		var puntos = [];
		(texto || "").split(",").forEach(function (parte) {
			var v = parte.trim().split(/\s+/).map(parseFloat);
			if (v.length >= 2 && !isNaN(v[0]) && !isNaN(v[1]))
				puntos.push({ x: v[0], y: v[1], b: v.length > 2 ? v[2] : 0 });
		});
		return puntos;
	},

	// Puntos del contorno; un tramo con bulge se reemplaza por su arco en n partes.
	contorno: function (vertices, cerrado, n) {
		n = n || 12;
		var res = [];
		for (var i = 0; i < vertices.length; i++) {
			var p = vertices[i], q = vertices[(i + 1) % vertices.length];
			res.push({ x: p.x, y: p.y });
			if (!p.b || (!cerrado && i == vertices.length - 1)) continue;
			// Arco de ángulo 4·atan(b) entre p y q.
			var ang = 4 * Math.atan(p.b), dx = q.x - p.x, dy = q.y - p.y;
			var cuerda = Math.sqrt(dx * dx + dy * dy), r = cuerda / (2 * Math.sin(ang / 2));
			var h = r * Math.cos(ang / 2);
			var cx = (p.x + q.x) / 2 - h * dy / cuerda, cy = (p.y + q.y) / 2 + h * dx / cuerda;
			var a0 = Math.atan2(p.y - cy, p.x - cx);
			for (var k = 1; k < n; k++) {
				var a = a0 + ang * k / n;
				res.push({ x: cx + Math.abs(r) * Math.cos(a), y: cy + Math.abs(r) * Math.sin(a) });
			}
		}
		return res;
	},

	// Caja {minx, miny, maxx, maxy} de una lista de listas de puntos.
	caja: function (listas) {
		var c = { minx: Infinity, miny: Infinity, maxx: -Infinity, maxy: -Infinity };
		listas.forEach(function (pts) {
			pts.forEach(function (p) {
				c.minx = Math.min(c.minx, p.x); c.miny = Math.min(c.miny, p.y);
				c.maxx = Math.max(c.maxx, p.x); c.maxy = Math.max(c.maxy, p.y);
			});
		});
		return c;
	}
};
