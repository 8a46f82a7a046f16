#!/usr/bin/env bash
# Builds both programs, the stand-ins and the tests, runs every test and ends with one line
# "N passed, N failed" for the whole run. Windows need a display: run it under xvfb-run -a.
# No sound card: OpenAL's null driver. Mesa's softpipe: llvmpipe segfaults at random here (arm64).
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all ALSOFT_DRIVERS=null GALLIUM_DRIVER=softpipe
out=$(mktemp -d)
dotnet build tests/Server.Tests/Server.Tests.csproj -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mono "$runner" tests/Server.Tests/bin/Debug/net48/Server.Tests.dll -xml "$out/server.xml" -noshadow
if [ -f tests/Client.Tests/Client.Tests.csproj ]; then
  dotnet test tests/Client.Tests/Client.Tests.csproj -nologo --logger "trx;LogFileName=$out/client.trx" || [ -f "$out/client.trx" ] || exit 1
fi
python3 - "$out" <<'PY'
import glob, re, sys
p = f = 0
for x in glob.glob(sys.argv[1] + "/*.xml"):
    for a in re.findall(r"<assembly [^>]*>", open(x).read()):
        p += int(re.search(r' passed="(\d+)"', a).group(1)); f += int(re.search(r' failed="(\d+)"', a).group(1))
        f += int(re.search(r' errors="(\d+)"', a).group(1)) if ' errors="' in a else 0
for x in glob.glob(sys.argv[1] + "/*.trx"):
    c = re.search(r"<Counters [^>]*>", open(x).read()).group(0)
    p += int(re.search(r' passed="(\d+)"', c).group(1)); f += int(re.search(r' failed="(\d+)"', c).group(1))
print(f"{p} passed, {f} failed")
sys.exit(1 if f or not p else 0)
PY
