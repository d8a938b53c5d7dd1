#!/usr/bin/env bash
# Sets up this machine for the build, the programs and the tests: installs the Debian packages,
# starts PostgreSQL, (re)creates the database from Database/ and starts the stand-ins in stubs/.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
need=""
for p in mono-complete xvfb postgresql python3-aiosmtpd; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

# PostgreSQL 15 and the database.
pg_ctlcluster 15 main start >/dev/null 2>&1 || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
psql_() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
psql_ "-c \"ALTER USER postgres PASSWORD 'postgres'\""
psql_ "-c 'DROP DATABASE IF EXISTS phoenixsql WITH (FORCE)'" 2>/dev/null
psql_ "-c 'CREATE DATABASE phoenixsql'"
for f in stubs/SqlServer/tsql.sql Database/Tables.sql Database/Procedures/_Common.sql Database/Procedures/[!_]*.sql; do
  [ -f "$f" ] && psql_ "-d phoenixsql" <"$f" >/dev/null
done

# What the web application's install leaves: the registry values "AP Path", "Version" and "Patch Version"
# (Mono's registry) and its web.config holding the encrypted connection string, which PSQLWCFService reads.
conn='PJTJQlf399ZXCW2s3vcq5FhNP68tvl7ldrVAj/iDF6qlbOZl+0+mPyak+slJzK2+BqEKJJ2ca9V8NeauIOP/nlTi7YiCPV/4SKzuLpK4htI='
mkdir -p /tmp/PhoenixSQL
cat >/tmp/PhoenixSQL/web.config <<XML
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <location path="." inheritInChildApplications="false">
    <appSettings>
      <add key="ConnectionString" value="$conn" />
    </appSettings>
  </location>
</configuration>
XML
csharp -e 'var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYVELOR Fuel Management Systems\PhoenixSQL"); k.SetValue("AP Path", "/tmp/PhoenixSQL"); k.SetValue("Version", "3.0.0.0"); k.SetValue("Patch Version", "3.0.0.0");'

# The SQL Server stand-in on 127.0.0.1:1433.
pkill -f 'SqlServer.dll' 2>/dev/null || true
dotnet build -nologo -v q -c Release stubs/SqlServer/SqlServer.csproj >/dev/null
dotnet build -nologo -v q -c Release stubs/FscDevice/FscDevice.csproj >/dev/null
dotnet build -nologo -v q -c Release stubs/AtgDevice/AtgDevice.csproj >/dev/null
dotnet build -nologo -v q -c Release stubs/PrintService/PrintService.csproj >/dev/null
SQLSERVER_PASSWORD=sa setsid dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll >/tmp/sqlserver-standin.log 2>&1 </dev/null &
until (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; do sleep 1; done

# A site controller on 127.0.0.1:7001 with the sample site of stubs/FscDevice/site.json (it keeps its
# state in the copy).
pkill -f 'FscDevice.dll' 2>/dev/null || true
cp stubs/FscDevice/site.json /tmp/fsc-site.json
setsid dotnet stubs/FscDevice/bin/Release/net10.0/FscDevice.dll /tmp/fsc-site.json >/tmp/fsc-device.log 2>&1 </dev/null &
# Its tank gauge on 127.0.0.1:7201 (also behind its pass-through port) with the tanks of
# stubs/AtgDevice/tanks.json.
pkill -f 'AtgDevice.dll' 2>/dev/null || true
setsid dotnet stubs/AtgDevice/bin/Release/net10.0/AtgDevice.dll stubs/AtgDevice/tanks.json >/tmp/atg-device.log 2>&1 </dev/null &

# The report web service the service engine prints and mails reports through (its setting
# ServiceEngine_PNG3WebService_Service) on 127.0.0.1:8082, recording each request in /tmp/print-requests.txt.
pkill -f 'PrintService.dll' 2>/dev/null || true
setsid dotnet stubs/PrintService/bin/Release/net10.0/PrintService.dll /tmp/print-requests.txt >/tmp/print-service.log 2>&1 </dev/null &

# The mail server the service engine's mail goes to (its HOST setting, mail.localhost): Debian's
# aiosmtpd on 127.0.0.1:25, keeping what it receives in the maildir /tmp/mail.
grep -q ' mail.localhost$' /etc/hosts || echo '127.0.0.1 mail.localhost' >>/etc/hosts
pkill -f 'aiosmtpd' 2>/dev/null || true
setsid /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox /tmp/mail >/tmp/smtp.log 2>&1 </dev/null &

# The programs, and the WCF service in its host on 127.0.0.1:8081.
dotnet build -nologo -v q PhoenixNextGen.sln >/dev/null
pkill -f 'PSQLWCFServiceHost.exe' 2>/dev/null || true
(cd 006_PSQLWCFService/Host/bin/Debug/net48 && MONO_IOMAP=all exec setsid mono PSQLWCFServiceHost.exe >/tmp/wcf-host.log 2>&1 </dev/null) &
until (exec 3<>/dev/tcp/127.0.0.1/8081) 2>/dev/null; do sleep 1; done
