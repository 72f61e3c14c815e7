#!/bin/bash
# Makes the Resource ids with aapt, as Xamarin.Android's build does: aapt wants lower-case file names,
# so Resources/ is copied to obj/res lower-cased, and its R.txt becomes a partial class Resource.
set -e
cd "$(dirname "$0")"
out=obj/res
rm -rf $out && mkdir -p $out/in
(cd Resources && find . -type f) | while read -r f; do
	mkdir -p "$(dirname "$out/in/${f,,}")" && cp "Resources/$f" "$out/in/${f,,}"
done
aapt package -f -M Properties/AndroidManifest.xml -S $out/in -I /usr/share/android-framework-res/framework-res.apk -J $out --output-text-symbols $out
names=$(cd Resources && find . -type f -printf '%f\n' | sed 's/\..*//')
awk -v names="$names" '
BEGIN { n = split(names, a, "\n"); for (i = 1; i <= n; i++) name[tolower(a[i])] = a[i] }
$1 == "int" { t = toupper(substr($2, 1, 1)) substr($2, 2); c[t] = c[t] "\t\t\tpublic const int " ($3 in name ? name[$3] : $3) " = " $4 ";\n" }
END {
	printf "namespace BraviVo.Droid\n{\n\tpublic partial class Resource\n\t{\n"
	for (t in c) printf "\t\tpublic partial class %s\n\t\t{\n%s\t\t}\n", t, c[t]
	printf "\t}\n}\n"
}' $out/R.txt > $out/Resource.g.cs
