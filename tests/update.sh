#!/bin/sh
# Builds the updater and runs its two jobs against the stand-ins in stubs/.
cd "$(dirname "$0")/.." && dotnet build src -v q || exit 1
export WMI_ROOT="$(mktemp -d)" MONO_IOMAP=all
p="$WMI_ROOT/package" i="$WMI_ROOT/Program Files/" r="$WMI_ROOT/Win32_Product/RetailGraph"
mkdir "$p" && cp stubs/Retailgraph.msi "$p" && cc -o "$p/RetailGraph.exe" stubs/RetailGraph.c
run="xvfb-run -a mono src/bin/Debug/net48/UpdateVersion.exe" pass=0 fail=0
check() { if "$@"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $*"; fi; }
check $run "$p" "$i"
old=$(pgrep -nx RetailGraph.exe) cache="$(cat "$r/PackageCache")"
check $run
check [ -d /proc/$old ]
$run "$p" "$i"
check [ "$(ps -o s= -p $old)" != S ]
new=$(pgrep -nx RetailGraph.exe)
check [ "$(readlink /proc/$new/exe)" = "${i}RetailGraph.exe" ]
check [ "$(cat "$r/PackageCache")" != "$cache" ]
kill $new
echo "$pass passed, $fail failed"
[ $fail = 0 ]
