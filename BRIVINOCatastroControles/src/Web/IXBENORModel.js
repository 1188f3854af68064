// IXBENORModel: escena three.js con el lote y las plantas de cada bloque, extruidas por su nivel.
var IXBENORModel = {
	ALTURA_NIVEL: 3,
	COLORES: [0xd9a066, 0x8fb3d9, 0xc98fd9, 0xd9d28f, 0x8fd9a8],

	// Forma de three.js con el contorno, trasladada al origen de la escena.
	forma: function (pts, o) {
		return new THREE.Shape(pts.map(function (p) { return new THREE.Vector2(p.x - o.x, p.y - o.y); }));
	},

	// Malla con bordes a la vista.
	malla: function (geo, color) {
		var m = new THREE.Mesh(geo, new THREE.MeshLambertMaterial({ color: color, side: THREE.DoubleSide }));
		m.add(new THREE.LineSegments(new THREE.EdgesGeometry(geo), new THREE.LineBasicMaterial({ color: 0x333333 })));
		return m;
	},

	iniciar: function (contenedor, datos) {
		var lote = IXBENORTools.lote(datos), bloques = IXBENORTools.bloques(datos);
		var todos = lote.slice();
		bloques.forEach(function (b) { b.plantas.forEach(function (p) { todos = todos.concat(p.contornos); }); });
		var caja = nhGeom.caja(todos);
		var o = { x: (caja.minx + caja.maxx) / 2, y: (caja.miny + caja.maxy) / 2 };
		var tam = Math.max(caja.maxx - caja.minx, caja.maxy - caja.miny, 10);

		var escena = new THREE.Scene();
		escena.background = new THREE.Color(0xeef2f5);
		escena.add(new THREE.AmbientLight(0xffffff, 0.6));
		var sol = new THREE.DirectionalLight(0xffffff, 0.6);
		sol.position.set(tam, -tam, 2 * tam);
		escena.add(sol);

		lote.forEach(function (pts) {
			escena.add(IXBENORModel.malla(new THREE.ShapeGeometry(IXBENORModel.forma(pts, o)), 0x9cc48a));
		});

		var h = IXBENORModel.ALTURA_NIVEL;
		bloques.forEach(function (b, i) {
			var color = IXBENORModel.COLORES[i % IXBENORModel.COLORES.length];
			b.plantas.forEach(function (p) {
				// Nivel 1 desde la base del bloque hacia arriba; los negativos (sótanos) hacia abajo.
				var z = b.nivelBase + (p.nivel > 0 ? p.nivel - 1 : p.nivel) * h;
				p.contornos.forEach(function (pts) {
					var geo = new THREE.ExtrudeGeometry(IXBENORModel.forma(pts, o), { amount: h, bevelEnabled: false });
					var m = IXBENORModel.malla(geo, color);
					m.position.z = z;
					escena.add(m);
				});
			});
		});

		var ancho = contenedor.clientWidth, alto = contenedor.clientHeight;
		var camara = new THREE.PerspectiveCamera(45, ancho / alto, 0.1, tam * 100);
		camara.up.set(0, 0, 1);
		camara.position.set(tam * 0.9, -tam * 1.3, tam * 1.1);
		var render = new THREE.WebGLRenderer({ antialias: true });
		render.setSize(ancho, alto);
		contenedor.appendChild(render.domElement);

		var controles = new THREE.OrbitControls(camara, render.domElement);
		controles.target.set(0, 0, h);
		controles.update();

		function dibujar() {
			requestAnimationFrame(dibujar);
			render.render(escena, camara);
		}
		window.addEventListener("resize", function () {
			camara.aspect = contenedor.clientWidth / contenedor.clientHeight;
			camara.updateProjectionMatrix();
			render.setSize(contenedor.clientWidth, contenedor.clientHeight);
		});
		dibujar();
	}
};
