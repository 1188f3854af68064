/*
 * Writes a browser-based 3D viewer to disk. One pair of methods copies embedded stylesheets,
 * scripts and JPEG textures into an output folder. The other pair writes a property's data as a
 * JavaScript variable plus an HTML page that loads that script. Every method reports success as a
 * bool and prints any exception message to the console instead of throwing. Each can append the
 * paths it writes to an optional caller-supplied list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BRIVINO.Catastro.Controles
{
    public class WrapperThreejs
    {

        /// <summary>
        /// Overload that writes the files without recording their paths.
        /// </summary>
        public static bool WriteWebAppFiles(string outfolder, bool replaceFiles)
        {
            return WriteWebAppFiles(outfolder, replaceFiles, null);
        }
        public static bool WriteWebAppFiles(string outfolder, bool replaceFiles, List<string> archivosSalida)
        {
            try
            {

                // Keys are the output file names and values are the embedded text contents.
                Dictionary<string, string> text_files = new Dictionary<string, string>()
                {
                    {"bootstrap_min_css.css" ,Properties.Resources.bootstrap_min_css },
                    {"ixbenor_model.css",    Properties.Resources.fdcr_model },
                    {"jquery-1.11.3.min.js",    Properties.Resources.jquery_1_11_3_min },
                    {"three.min.js",    Properties.Resources.three_min },
                    {"CombinedCamera.js",   Properties.Resources.CombinedCamera },
                    {"OrbitControls.js",   Properties.Resources.OrbitControls },
                    {"jsts.min.js",   Properties.Resources.jsts_min},
                    {"nhGeom.js",    Properties.Resources.nhGeom},
                    {"IXBENORTools.js",    Properties.Resources.IXBENORTools},
                    {"IXBENORModel.js",    Properties.Resources.IXBENORModel},
                };


                foreach (KeyValuePair<string, string> kvp in text_files)
                {

                    string ojeto3DjsPath = Path.Combine(outfolder, kvp.Key);
                    // With replaceFiles false, existing files are left as they are and are not
                    // added to the list, so the list holds only files written in this call.
                    if (replaceFiles || !File.Exists(ojeto3DjsPath))
                    {
                        File.WriteAllText(ojeto3DjsPath, kvp.Value);
                        if (archivosSalida != null)
                            archivosSalida.Add(ojeto3DjsPath);
                    }
                }


                Dictionary<string, System.Drawing.Bitmap> image_files = new Dictionary<string, System.Drawing.Bitmap>()
                {
                    {"Avenue-WhiteTexture-floorcer-b.jpg",    Properties.Resources.Avenue_WhiteTexture_floorcer_b},
                    {"Katmandu-Beige-floorcer-b.jpg",    Properties.Resources.Katmandu_Beige_floorcer_b},
                    {"Kenya-Arena-floorcer-b.jpg",    Properties.Resources.Kenya_Arena_floorcer_b},
                    {"golf.jpg",    Properties.Resources.golf},
                    {"bump08.jpg",   Properties.Resources.bump08 },
                    {"floor-tile-5.jpg",   Properties.Resources.floor_tile_5},
                };
                // Each image is re-encoded as JPEG whatever format the embedded bitmap had.
                foreach (KeyValuePair<string, System.Drawing.Bitmap> kvp in image_files)
                {
                    string destinyImageFilepath = Path.Combine(outfolder, kvp.Key);
                    if (replaceFiles || !File.Exists(destinyImageFilepath))
                    {
                        kvp.Value.Save(destinyImageFilepath, System.Drawing.Imaging.ImageFormat.Jpeg);
                        if (archivosSalida != null)
                            archivosSalida.Add(destinyImageFilepath);
                    }

                }

                // An exception partway through returns false but leaves the files already written
                // in place, and their paths stay in the list.
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error: {0}", ex.Message));
                return false;
            }
        }


        public static bool WriteMainWebAppFiles(BRIVINO.Catastro.Datos.PredioCatastro predio, string path_htmlfile)
        {
            return WriteMainWebAppFiles(predio, path_htmlfile, null);
        }
        public static bool WriteMainWebAppFiles(BRIVINO.Catastro.Datos.PredioCatastro predio, string path_htmlfile, List<string> archivosCreados)
        {
            try
            {
               string jsonfilepath = Path.ChangeExtension(path_htmlfile, ".js");

                FileInfo f1 = new FileInfo(jsonfilepath);
                // The "var ixbenor_data = " prefix turns the JSON into a script that defines a
                // global variable when the page loads it. The file is overwritten unconditionally.
                File.WriteAllText(jsonfilepath, "var ixbenor_data = " + predio.ToJSON());
                Console.WriteLine(string.Format("Se exporto en formato json: {0}", jsonfilepath));
                if (archivosCreados != null)
                    archivosCreados.Add(jsonfilepath);


                // The template's placeholder reference "IXBENOR_JsonData.js" becomes the data
                // file's bare name, so the page finds the data by a relative path in its own
                // folder.
                File.WriteAllText(path_htmlfile, Properties.Resources.modeloSimple.Replace("IXBENOR_JsonData.js", f1.Name));
                Console.WriteLine(string.Format("Se exporto en formato json: {0}", path_htmlfile));
                if (archivosCreados != null)
                    archivosCreados.Add(path_htmlfile);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error: {0}", ex.Message));
                return false;
            }
        }

        
    }
}
