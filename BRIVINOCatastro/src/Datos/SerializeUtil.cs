/*
 * Saves and restores PredioCatastro objects with BinaryFormatter, either in memory or in files,
 * and gzip-compresses or expands XML documents through a temporary file. Both binary readers
 * attach a PredioBinder, which checks each serialized type name before any object is built. They
 * also hook AppDomain.AssemblyResolve for the duration of the read, so an assembly reference can
 * be matched by simple name against assemblies already loaded. The writers use neither the binder
 * nor the resolver. The XML helpers share no state with the binary methods.
 */
using System;
using System.IO;
using BRIVINO.Catastro.Datos;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

namespace BRIVINO.Catastro.Datos
{
#region serializacion

    /// <summary>
    /// Clase de utilidades para serialización. Basándose en revisar la serialización
    /// como opción a la manipulación de XML, los formatos binarios se muestran como una
    /// ventaja, sin embargo tienen detalles que deben ser tomados en cuenta:
    ///
    /// 1. La serialización binaria está basada sólo en .NET.
    /// 2. Ha dependencia de versión, las propiedades de un objeto deben tener siempre
    ///    las mismas propiedades con que se ha serializado el objeto, incluso si este
    ///    objeto es miembro de otro objeto mayor
    /// </summary>
    public sealed class SerializeUtil
    {
        private static Assembly CurrentDomain_AssemblyResolve(object sender,
                                    ResolveEventArgs args)
        {
            Assembly rassembly = null;
            string argAssembly = args.Name.Split(new char[] { ',' })[0];
            Assembly[] assemblyList = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblyList)
            {
                if (argAssembly == assembly.FullName.Split(new char[] { ',' })[0])
                {
                    rassembly = assembly;
                    break;
                }
            }

            return rassembly;
        }

        /// <summary>
        /// Deja leer del archivo binario solo los tipos que guarda un predio: los de esta librería,
        /// los valores simples, y las listas y diccionarios de ellos. Cualquier otro tipo se rechaza
        /// antes de crear sus objetos.
        /// </summary>
        private sealed class PredioBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly-qualified name is rebuilt so Type.GetType can look in the named
                // assembly. A name that cannot be resolved yields null and is rejected the same
                // way as a disallowed type.
                Type tipo = Type.GetType(typeName + ", " + assemblyName);
                if (tipo == null || !esTipoDePredio(tipo))
                    throw new SerializationException("Tipo no permitido en el archivo de predio: " + typeName);
                return tipo;
            }

            /// <summary>
            /// Recursive allow-list check. Arrays are judged by their element type. Generic
            /// collections pass only when they come from the core library's
            /// System.Collections.Generic and every type argument also passes. For example,
            /// Dictionary&lt;string, List&lt;int&gt;&gt; passes, but List&lt;object&gt; fails
            /// because object matches no rule.
            /// </summary>
            private static bool esTipoDePredio(Type tipo)
            {
                if (tipo.Assembly == typeof(PredioCatastro).Assembly || tipo.IsPrimitive || tipo.IsEnum
                    || tipo == typeof(string) || tipo == typeof(decimal) || tipo == typeof(DateTime))
                    return true;
                if (tipo.IsArray) return esTipoDePredio(tipo.GetElementType());
                if (!tipo.IsGenericType || tipo.Assembly != typeof(object).Assembly || tipo.Namespace != "System.Collections.Generic")
                    return false;
                string nombre = tipo.Name;
                // Names ending in EqualityComparer`1 admit the comparer classes that a Dictionary
                // stores in its serialized data.
                if (nombre != "List`1" && nombre != "Dictionary`2" && nombre != "KeyValuePair`2" && !nombre.EndsWith("EqualityComparer`1"))
                    return false;
                foreach (Type arg in tipo.GetGenericArguments())
                    if (!esTipoDePredio(arg)) return false;
                return true;
            }
        }

        public static MemoryStream PredioToStream(PredioCatastro predio)
        {
            System.Runtime.Serialization.IFormatter formatter =
                new BinaryFormatter();
            // The returned stream is left positioned after the written data, so a caller must set
            // Position to 0 before handing it to FromStream.
            MemoryStream bstream = new System.IO.MemoryStream();
            formatter.Serialize(bstream, predio);
            return bstream;
        }

        public static PredioCatastro FromStream(Stream stream)
        {
            PredioCatastro obj = null;
            System.Runtime.Serialization.IFormatter formatter =
                new BinaryFormatter();
            formatter.Binder = new PredioBinder();
            // The handler is attached only around Deserialize. Removing it with a new delegate
            // works because delegates for the same static method compare equal.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            obj = (PredioCatastro)formatter.Deserialize(stream);
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            return obj;
        }

        public static void PredioToBinaryFile(string archivo, PredioCatastro predio)
        {
            System.Runtime.Serialization.IFormatter formatter =
                new BinaryFormatter();
            // FileMode.Create truncates an existing file, and FileShare.None keeps other handles
            // out while the predio is written.
            using (Stream bstream =
                   new FileStream(archivo, FileMode.Create,
                                   FileAccess.Write, FileShare.None))
            {
                formatter.Serialize(bstream, predio);
                bstream.Close();
            }
        }

        public static PredioCatastro FromBinaryFile(string archivo_predio)
        {
            PredioCatastro obj = null;
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            System.Runtime.Serialization.IFormatter formatter =
                new BinaryFormatter();
            // The binder must be set before Deserialize so that every type named in the file goes
            // through the allow-list.
            formatter.Binder = new PredioBinder();
            using (Stream outputStream =
                   new FileStream(archivo_predio, FileMode.Open,
                                   FileAccess.Read, FileShare.None))
            {
                obj = (PredioCatastro)formatter.Deserialize(outputStream);
                outputStream.Close();
            }
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            return obj;
        }
#endregion

        public static void CompressXmlFile(string outfilename, XmlDocument xdoc)
        {
            // The document is first saved to a temporary file, which is then streamed through GZip
            // into outfilename in 4096-byte chunks.
            string tempxmlname = System.IO.Path.GetTempFileName();
            xdoc.Save(tempxmlname);

            using (FileStream inFile = new FileStream(tempxmlname, FileMode.Open))
            {
                using (FileStream outFile = File.Create(outfilename))
                {
                    // Disposing the GZipStream before outFile writes the gzip trailer while the
                    // file is still open; if outFile closed first, the output would be incomplete.
                    using (System.IO.Compression.GZipStream Compress = new System.IO.Compression.GZipStream(outFile, System.IO.Compression.CompressionMode.Compress))
                    {
                        byte[] readBuffer = new byte[4096];
                        int read = 0;
                        while ((read = inFile.Read(readBuffer, 0, readBuffer.Length)) != 0)
                        {
                            Compress.Write(readBuffer, 0, read);
                        }
                    }
                }
            }

            // The temporary file is deleted only after the using blocks have closed inFile.
            File.Delete(tempxmlname);
        }

        public static XmlDocument DecompressXmlFile(string archivogz)
        {
            XmlDocument xdoc = new XmlDocument();
            // A null XmlResolver stops Load from fetching external DTDs or entities that the
            // document references.
            xdoc.XmlResolver = null;
            FileInfo fileToDecompress = new FileInfo(archivogz);
            using (FileStream fileStreamToRead = fileToDecompress.OpenRead())
            {
                string tempXmlName = System.IO.Path.GetTempFileName();
                // Decompressed bytes go to a temporary file. The inner using closes it before
                // Load, because File.Create opens it without sharing.
                using (FileStream fileStreamToWrite = File.Create(tempXmlName))
                {
                    using (System.IO.Compression.GZipStream Compress = new System.IO.Compression.GZipStream(fileStreamToRead, System.IO.Compression.CompressionMode.Decompress))
                    {
                        byte[] buffer = new byte[4096];
                        int read = 0;
                        while ((read = Compress.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            fileStreamToWrite.Write(buffer, 0, read);
                        }
                    }
                }
                xdoc.Load(tempXmlName);
                // The temporary file is removed after loading, while the compressed input stays
                // open until the outer using ends.
                File.Delete(tempXmlName);
            }
            return xdoc;
        }
    }
}
