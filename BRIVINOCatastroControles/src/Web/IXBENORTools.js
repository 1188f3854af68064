// IXBENORTools: lee el registro (ixbenor_data, el JSON de PredioCatastro.ToJSON).
var IXBENORTools = {
	// Contornos de las polilíneas ("PoliLinea") de una lista de entidades.
	contornos: function (entidades) {
		return (entidades || []).filter(function (e) {
			return e && e.$Name == "PoliLinea" && e.Vertices;
		}).map(function (e) {
			return nhGeom.contorno(nhGeom.leerVertices(e.Vertices), e.Cerrado == "1");
		}).filter(function (pts) { return pts.length >= 3; });
	},

	// Contornos del lote: la capa de dibujo del terreno, o su entidad.
	lote: function (datos) {
		var t = datos.Terreno || {};
		var capa = t.CapaDibujo && t.CapaDibujo.Entidades;
		var c = IXBENORTools.contornos(capa);
		return c.length ? c : IXBENORTools.contornos([t.Entidad]);
	},

	// Bloques: [{id, nivelBase, plantas: [{nivel, contornos}]}].
	bloques: function (datos) {
		return (datos.Edificaciones || []).map(function (b) {
			return {
				id: b.IdBloque,
				nivelBase: parseFloat(b.NivelBase) || 0,
				plantas: (b.Capas || []).map(function (c) {
					return { nivel: parseInt(c.Nivel, 10) || 0, contornos: IXBENORTools.contornos(c.Entidades) };
				})
			};
		});
	},

	// Código catastral "distrito-manzana-predio-subpredio".
	codigo: function (datos) {
		var c = datos.CodigoCatastral || {};
		return [c.Distrito, c.Manzana, c.Predio, c.SubPredio].join("-");
	}
};
