# Makes the Android client's Resource class from its res/ folder the way the Android build does: aapt (Debian's,
# over the framework's resources) numbers the resources and writes R.java; its classes become Resource's nested
# classes under the C# names (layout -> Layout, dimen -> Dimension, attr -> Attribute, anim -> Animation...), with
# each file resource under its file's own name (aapt takes lower-case file names only, so it is given a copy).
# Usage: python3 ResourceDesigner.py <res folder (its subfolders)> <AndroidManifest.xml> <work folder> <output .cs> [namespace]
import os, re, shutil, subprocess, sys

res, manifest, work, output = sys.argv[1:5]
namespace = sys.argv[5] if len(sys.argv) > 5 else "Alnotor"
names = {"attr": "Attribute", "dimen": "Dimension", "anim": "Animation", "id": "Id"}
copy = os.path.join(work, "res")
shutil.rmtree(copy, ignore_errors=True)
original = {}
for folder in [f for f in os.listdir(res) if os.path.isdir(os.path.join(res, f))]:
    os.makedirs(os.path.join(copy, folder))
    for name in os.listdir(os.path.join(res, folder)):
        shutil.copy(os.path.join(res, folder, name), os.path.join(copy, folder, name.lower()))
        original[name.split(".")[0].lower()] = name.split(".")[0]
subprocess.check_call(["aapt", "package", "-f", "-m", "-M", manifest, "-S", copy,
                       "-I", "/usr/share/android-framework-res/framework-res.apk", "-J", work])
java = open([os.path.join(d, f) for d, _, fs in os.walk(work) for f in fs if f == "R.java"][0]).read()
lines = ["// Generated from the res/ folder by ResourceDesigner.py (aapt).", "namespace " + namespace, "{",
         "    public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource", "    {"]
for kind, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", java, re.S):
    lines.append("        public static partial class %s" % names.get(kind, kind[:1].upper() + kind[1:]))
    lines.append("        {")
    for name, value in re.findall(r"public static final int (\w+)=(0x[0-9a-f]+);", body):
        lines.append("            public const int %s = %s;" % (original.get(name, name) if kind not in ("id", "attr", "style", "string", "dimen", "color") else name, value))
    lines.append("        }")
lines += ["    }", "}", ""]
text = "\n".join(lines)
# Written only when it changes, so that an unchanged res/ does not make the assembly build again.
if not os.path.exists(output) or open(output).read() != text:
    open(output, "w").write(text)
